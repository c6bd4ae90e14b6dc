/*
 * Holds a project's identifying text, its dates, an account link, a quoted price and three free
 * analysis fields as auto-properties.
 */
using System;

namespace WeltaFen.Objects
{
    public class Project : BaseObject
    {
        #region Properties

        public string Name { get; set; }
        public string Reference { get; set; }
        public string Description { get; set; }
        public string Status { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public string AccountReference { get; set; }
        public string SecondReference { get; set; }
        public Contact ProjectAddress { get; set; }
        public decimal? QuotedPrice { get; set; }
        public string Analysis1 { get; set; }
        public string Analysis2 { get; set; }
        public string Analysis3 { get; set; }

        #endregion

        #region Constructors

        public Project()
        {
            // Starts ProjectAddress as an empty Contact so callers can set its fields without a
            // null check; assigning null later is still allowed.
            ProjectAddress = new Contact();
        }

        #endregion
    }
}
