/*
 * Registers a task type that inherits the whole JSON-to-XML conversion unchanged; its empty
 * constructor still runs the base constructor's defaults.
 */
using System.Threading.Tasks;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using CsvHelper;
using Quaberia.Core.Extensions;


namespace Quaberia.Documents.Json
{
    [Quaberia.Core.Attributes.System("", "")]
    [Task("", "Workflow")]
    public class CsvToXml: JsonToXml
    {
        public CsvToXml() 
        {
        }
    }
}
