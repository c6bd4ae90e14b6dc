/*
 * Holds one analysis line made of code, cost_centre and department strings plus name, location and
 * narrative, with amounts in value and base_value. The purchase and sales transaction classes use
 * it as the line type they pass to BaseTransaction.
 */
using Newtonsoft.Json;
using System.Xml.Serialization;
using Quaberia.ERP.Sage200Online.Interfaces;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class NominalAnalysisItem : BaseSage200Object
    {
        public string code
        {
            get;
            set;
        }

        public string cost_centre
        {
            get;
            set;
        }

        public string department
        {
            get;
            set;
        }

        public string name
        {
            get;
            set;
        }

        public string location
        {
            get;
            set;
        }

        public string narrative
        {
            get;
            set;
        }

        /// <summary>
        /// Both amounts are nullable, so an amount that is never set stays null rather than
        /// becoming 0.
        /// </summary>
        public decimal? value
        {
            get;
            set;
        }

        public decimal? base_value
        {
            get;
            set;
        }
    }
}
