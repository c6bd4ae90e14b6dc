/*
 * Expense classification record with a name, a multiplier and flags for default, company and
 * employee use.
 */
namespace Quaberia.VelriRen.Objects.Rest {
    using Quaberia.VelriRen.Objects.Rest.Attributes;

    [RestApiResource("/expense/classifications")]
    public class Classification : BaseVelriRenRestObject {

        public string name { get; set; }

        /// <summary>
        /// multiplier is a nullable double, unlike the decimal money fields elsewhere.
        /// </summary>
        public double? multiplier { get; set; }

        public bool? defaultFlag { get; set; }

        public bool? companyFlag { get; set; }

        public bool? employeeFlag { get; set; }
    }
}
