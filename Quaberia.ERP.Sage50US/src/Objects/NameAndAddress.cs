/*
 * Pairs a name with an optional postal Address. HasErrors also reports the Address's errors and
 * treats a null Address as error-free. The hash adds Name, read as empty when null, and the
 * Address's hash, or 0 when null.
 */
using System;

namespace Quaberia.ERP.Sage50US.Objects
{
    [Serializable]
    public class NameAndAddress : BaseObject
    {
        #region Properties
        public string Name { get; set; }
        public Address Address { get; set; }
        #endregion
        #region Address Methods
        public override bool HasErrors
        {
            get { return base.HasErrors || (Address != null ? Address.HasErrors : false); }
        }

        public override int GetHashCode()
        {
            return base.GetHashCode() +
                (this.Name ?? string.Empty).GetHashCode() +
                (this.Address != null ? this.Address.GetHashCode() : 0);
        }
        #endregion
    }
}
