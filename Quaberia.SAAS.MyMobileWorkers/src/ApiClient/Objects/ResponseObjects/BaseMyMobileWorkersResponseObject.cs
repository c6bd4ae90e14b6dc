/*
 * Base class for per-record upload results, holding the error list. The constructor starts the
 * list empty. Errors are written, each as an error element, only when at least one exists.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaberia.SAAS.MyMobileWorkers.ApiClient.Objects.ResponseObjects
{
    public abstract class BaseMyMobileWorkersResponseObject
    {
        public BaseMyMobileWorkersResponseObject()
        {
            errors = new List<Error>();
        }
        [XmlArrayItem("error")]
        public List<Error> errors { get; set; }

        public bool ShouldSerializeerrors()
        {
            return errors != null && errors.Count > 0;
        }
    }
}
