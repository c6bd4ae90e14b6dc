using System.Xml.Serialization;

namespace WeltaFen.SageOne.Api.Objects.Invoice;

/// <summary>
/// Represents a recurring invoice in the Sage One system.
/// </summary>
/// <remarks>
/// See the Sage One documentation at https://developer.sage.com.
/// </remarks>
public class RecurringInvoice : BaseSageOneObject
{
    /// <summary>
    /// Gets or sets a list of links.
    /// </summary>
    [XmlArrayItem("link")]
    public Link[] links { get; set; }
        
    /// <summary>
    /// Gets or sets the recurring frequency number.
    /// </summary>
    public double? frequency { get; set; }

    /// <summary>
    /// Gets or sets the week day number or last day of the week.
    /// 0 = Monday, 1 = Tuesday, 2 = Wednesday, 3 = Thursday, 4 = Friday, 5 = Saturday, 6 = Sunday.
    /// </summary>
    public double? on_week_day { get; set; }

    /// <summary>
    /// Gets or sets the month day number or last day of the month.
    /// 1 → 28   = First day to 28th day of the month, Value 99 = Last day of the month.
    /// </summary>
    public double? on_day_number { get; set; }

    /// <summary>
    /// Gets or sets the recurring type (e.g. Weekly, Monthly).
    /// </summary>
    public string recurrence_type { get; set; }

    /// <summary>
    /// Gets or sets the recurring status (e.g. Active, Cancelled, Complete).
    /// </summary>
    public string recurrence_status_identifier { get; set; }
}
