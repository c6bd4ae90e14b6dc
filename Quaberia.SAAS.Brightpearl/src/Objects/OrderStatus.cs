/*
 * Describes one order status, including its order type, sort position, visibility, colour,
 * reminder days, alert email addresses and batch flag.
 */
using System.Collections.Generic;
using Quaberia.SAAS.Brightpearl.Interfaces;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace Quaberia.SAAS.Brightpearl.Objects;

public class OrderStatus : IHasId
{
    /// <summary>
    /// statusId is the key that OrderNote and OrderStatusUpdate set when given a status id, and the
    /// option list shows it beside name.
    /// </summary>
    public int? statusId { get; set; }
    public string name { get; set; }
    public OrderTypeEnum? orderTypeCode { get; set; }
    public int? sortOrder { get; set; }
    public bool? disabled { get; set; }
    public bool? visible { get; set; }
    public string color { get; set; }
    public int? remindAfterDays { get; set; }
    public List<string> alertEmails { get; set; }
    public string emailContent { get; set; }
    public bool? batchProcess { get; set; }

    /// <summary>
    /// StatusId could also just be id so this property serves as an alias to it
    /// </summary>
    [XmlIgnore]
    [JsonIgnore]
    public int? id
    {
        // Reads and writes statusId directly. Both ignore attributes keep the alias out of output,
        // so the value is not duplicated.
        get
        {
            return statusId;
        }
        set
        {
            statusId = value;
        }
    }
}
