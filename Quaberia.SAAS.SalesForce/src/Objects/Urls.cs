/*
 * Holds six string links for an object, one per role: the row template, UI detail and edit
 * templates, describe, new record and sobject.
 */
using Quaberia.Core.Interfaces;

namespace Quaberia.SAAS.SalesForce.Objects
{
    public class Urls
    {
        public string rowTemplate { get; set; }

        public string uiDetailTemplate { get; set; }
                
        public string uiEditTemplate { get; set; }

        public string describe { get; set; }

        public string uiNewRecord { get; set; }

        public string sobject { get; set; }
    }
}
