/*
 * Holds one tax line of an expense entry: its id, amount and tax type reference, each of which may
 * be null; ExpenseEntry.Taxes carries an array of them.
 */
using System;
using Newtonsoft.Json;
using System.Xml.Serialization;
using Quaberia.VelriRen.Objects.Rest.Interfaces;
using Quaberia.VelriRen.Objects.Rest.References;

namespace Quaberia.VelriRen.Objects.Rest
{
    public class ExpenseTax
    {
        [JsonProperty("id")]
        [XmlElement("id")]
        public int? Id { get; set; }
        [JsonProperty("amount")]
        [XmlElement("amount")]
        public double? Amount { get; set; }
        [JsonProperty("type")]
        [XmlElement("type")]
        public BaseReference Type { get; set; }
    }
}
