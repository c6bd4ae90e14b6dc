/*
 * Pairs a return reason code with its description, as a serializable data holder.
 */
using System;
using System.Xml.Serialization;
using FileHelpers;

namespace Quaberia.SAAS.Peoplevox.Objects
{
    [Serializable]
    public class ReturnReason
    {
        public string Code { get; set; }
        public string Description { get; set; }
    }
}
