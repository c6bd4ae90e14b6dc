/*
 * Holds a note on an order. It links the note to an order status by id in JSON and by object in
 * XML.
 */
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;
using Quaberia.SAAS.Brightpearl.Interfaces;

namespace Quaberia.SAAS.Brightpearl.Objects;

public class OrderNote : IHasId
{
    public int? noteId { get; set; }
    public int? contactId { get; set; }
    public string text { get; set; }
    public bool? isPublic { get; set; }
    public DateTime? addedOn { get; set; }
    public int? addedBy { get; set; }
    /// <summary>
    /// Reading gives null when no status is set. Setting replaces orderStatus with a new
    /// OrderStatus that has only statusId.
    /// </summary>
    [XmlIgnore]
    public int? orderStatusId
    {
        get
        {
            return orderStatus?.statusId;
        }
        set
        {
            orderStatus = new OrderStatus { statusId = value };
        }
    }

    [JsonIgnore]
    public OrderStatus orderStatus { get; set; }

    /// <summary>
    /// NoteId could also just be id so this property serves as an alias to it
    /// </summary>
    [XmlIgnore]
    [JsonIgnore]
    public int? id
    {
        // Kept out of both formats, so only noteId is written.
        get
        {
            return noteId;
        }
        set
        {
            noteId = value;
        }
    }
}
