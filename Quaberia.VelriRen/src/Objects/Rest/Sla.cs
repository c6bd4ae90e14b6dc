using Newtonsoft.Json;
using Quaberia.VelriRen.Objects.Rest.References;

namespace Quaberia.VelriRen.Objects.Rest;

/// <summary>
/// Maps to service/SLAs. The nine priority references form a three by three grid of impact by
/// urgency. To find a ticket's priority, use its impact level and urgency level to pick one of
/// these members, for example medium impact and high urgency gives medImpactHiUrgency. The hour
/// values are doubles and the percentages are ints.
/// </summary>
[RestApiResource("service/SLAs")]
public class Sla : BaseVelriRenRestObject
{
    /// <summary>
    /// [ readOnly, default: null ] The name of the SLA
    /// </summary>
    public string name { get; set; }

    /// <summary>
    /// [ optional, default: null ] What the SLA is based on.
    /// </summary>
    public SlaBasedOnEnum? basedOn { get; set; }

    /// <summary>
    /// [ optional, default: null ] The custom calendar of the SLA.
    /// </summary>
    public BaseReference customCalendar { get; set; }

    /// <summary>
    /// [ optional, default: null ] Indicates whether this is the default SLA.
    /// </summary>
    public bool? defaultFlag { get; set; }

    /// <summary>
    /// [ optional, default: null ] The order used to determine which SLA is applied when multiple agreements are in place.
    /// </summary>
    public int? applicationOrder { get; set; }

    /// <summary>
    /// [ optional, default: null ] The priority for high impact, high urgency items.
    /// </summary>
    public PriorityReference hiImpactHiUrgency { get; set; }

    /// <summary>
    /// [ optional, default: null ] The priority for high impact, medium urgency items.
    /// </summary>
    public PriorityReference hiImpactMedUrgency { get; set; }

    /// <summary>
    /// [ optional, default: null ] The priority for high impact, low urgency items.
    /// </summary>
    public PriorityReference hiImpactLowUrgency { get; set; }

    /// <summary>
    /// [ optional, default: null ] The priority for medium impact, high urgency items.
    /// </summary>
    public PriorityReference medImpactHiUrgency { get; set; }

    /// <summary>
    /// [ optional, default: null ] The priority for medium impact, medium urgency items.
    /// </summary>
    public PriorityReference medImpactMedUrgency { get; set; }

    /// <summary>
    /// [ optional, default: null ] The priority for medium impact, low urgency items.
    /// </summary>
    public PriorityReference medImpactLowUrgency { get; set; }

    /// <summary>
    /// [ optional, default: null ] The priority for low impact, high urgency items.
    /// </summary>
    public PriorityReference lowImpactHiUrgency { get; set; }

    /// <summary>
    /// [ optional, default: null ] The priority for low impact, medium urgency items.
    /// </summary>
    public PriorityReference lowImpactMedUrgency { get; set; }

    /// <summary>
    /// [ optional, default: null ] The priority for low impact, low urgency items.
    /// </summary>
    public PriorityReference lowImpactLowUrgency { get; set; }

    /// <summary>
    /// [ readOnly, default: null ] Total time in hours for a response to be completed.
    /// </summary>
    public double? respondHours { get; set; }

    /// <summary>
    /// [ readOnly, default: null ] The response percentage.
    /// </summary>
    public int? respondPercent { get; set; }

    /// <summary>
    /// [ readOnly, default: null ] Total time within which a plan has to be made.
    /// </summary>
    public double? planWithin { get; set; }

    /// <summary>
    /// [ readOnly, default: null ] The plan within percentage.
    /// </summary>
    public int? planWithinPercent { get; set; }

    /// <summary>
    /// [ readOnly, default: null ] Time in hours for the ticket to be resolved.
    /// </summary>
    public double? resolutionHours { get; set; }

    /// <summary>
    /// [ readOnly, default: null ] The resolution percentage.
    /// </summary>
    public int? resolutionPercent { get; set; }
}
