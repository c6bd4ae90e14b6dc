using System.Xml.Serialization;

namespace Quaberia.VelriRen.Objects.Rest
{
    /// <summary>
    /// This value determines the computation type for the not to exceed commission.  This field is specific to Overage commission plans.  The resulting value is always compared to the commission percent entered in the employee's plan.  The lower of the 2 values is the actual commission percent.
    /// </summary>
    public enum EmployeeCompNotExceedEnum
    {
        /// <summary>
        /// Computation type for the not-to-exceed commission; the lower of it and the plan percent
        /// applies.
        /// </summary>
        Billing,
        Percent,
        Amount
    }
}
