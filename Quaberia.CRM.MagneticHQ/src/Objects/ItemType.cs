/*
 * A serializable record for an item type: cost, markup, tax type and the owning company. It has no
 * logic of its own.
 */
#region using

using System;

#endregion

namespace Quaberia.CRM.MagneticHQ.Objects {

    /// <summary>
    /// Item type class.
    /// </summary>
    [Serializable]
    public class ItemType {

        #region Public Properties

        public long Id { get; set; }
        public long Version { get; set; }
        public string Name { get; set; }
        public string ExternalName { get; set; }
        public decimal Cost { get; set; }
        public string TaxType { get; set; }
        public decimal Markup { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// This is a MagneticCompany, not the ContactCompany used by Account and Grouping.
        /// </summary>
        public MagneticCompany Company { get; set; }
        public bool BillableByDefault { get; set; }
        public bool Archive { get; set; }
        public long ArchivedDate { get; set; }
        public long CreatedDate { get; set; }

        #endregion

    }

}
