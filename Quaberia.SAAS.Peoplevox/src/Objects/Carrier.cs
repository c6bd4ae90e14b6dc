/*
 * Holds a carrier's name and reference, with no file-format attributes.
 */
using System;

namespace Quaberia.SAAS.Peoplevox.Objects
{
    [Serializable]
    public class Carrier
    {
        public string Name { get; set; }
        public string Reference { get; set; }
    }
}
