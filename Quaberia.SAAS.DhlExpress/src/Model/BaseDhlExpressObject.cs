/*
 * Base for records handled by the import and export tasks, giving each an InternalId from the
 * subclass, an ExternalId matched across runs and a list of errors. None of these go into JSON
 * sent to the API, while ExternalId and any errors are written to XML files.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Quaberia.SAAS.DhlExpress.Model.TrackingResponse;
using Error = Quaberia.SAAS.DhlExpress.Model.Error;

namespace Quaberia.SAAS.DhlExpress.Model
{
    public abstract class BaseDhlExpressObject
    {
        #region Abstract Properties

        [JsonIgnore]
        [XmlIgnore]
        public abstract string InternalId { get; }

        #endregion

        #region Properties

        [JsonIgnore]
        public string ExternalId { get; set; }

        [JsonIgnore]
        public List<Error> Errors { get; set; }
        
        #endregion
        
        #region Constructors
        
        public BaseDhlExpressObject()
        {
            Errors = new List<Error>();
        }
        
        #endregion
        
        /// <summary>
        /// XmlSerializer finds this method by its name, so a null or empty Errors list writes no
        /// element.
        /// </summary>
        public bool ShouldSerializeErrors()
        {
            return (Errors != null && Errors.Count > 0);
        }
    }
}
