/*
 * Holds one named custom value for a record, and its hash adds the hashes of Name and Value to the
 * base hash, with each one read as empty when null.
 */
using System;

namespace Quaberia.ERP.Sage50US.Objects
{
    [Serializable]
    public class CustomField : BaseObject
    {
        #region Properties
        public string Name { get; set; }
        public string Value { get; set; }
        #endregion

        public override int GetHashCode()
        {
            return base.GetHashCode() +
                (this.Name ?? string.Empty).GetHashCode() +
                (this.Value ?? string.Empty).GetHashCode();
        }
    }
}
