/*
 * Names a removal, with its description and barcode, as a serializable data holder.
 */
using System;

namespace Quaberia.SAAS.Peoplevox.Objects
{
    [Serializable]
    public class Removal
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string Barcode { get; set; }
    }
}
