/*
 * A lookup that also records the path of the related object it belongs to.
 */
using System;

namespace Quaberia.ERP.SageIntacct.Model
{
    [Serializable]
    public class QuaberiaSageIntacctRelationshipLookup : QuaberiaSageIntacctLookup
    {
        public string ObjectPath { get; set; } = "";
    }
}
