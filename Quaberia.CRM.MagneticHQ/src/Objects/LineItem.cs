/*
 * A serializable record for one line: its ItemType, units, cost, markup and position. It has no
 * logic of its own.
 */
#region using

using System;

#endregion

namespace Quaberia.CRM.MagneticHQ.Objects {

    [Serializable]
    public class LineItem {

        #region Public Properties

        public long Id { get; set; }
        public long Version { get; set; }
        public ItemType ItemType { get; set; }
        public string RefCode { get; set; }
        public decimal Unit { get; set; }
        public decimal Cost { get; set; }
        public decimal Markup { get; set; }
        /// <summary>
        /// Ordering is a plain int that defaults to 0. Nothing here sorts or validates it.
        /// </summary>
        public int Ordering { get; set; }
        public string TaxType { get; set; }
        public string Notes { get; set; }
        public string DocType { get; set; }

        #endregion
    }

}
