using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml;
using RestSharp;
using Quaberia.Core.Extensions;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Mintsoft.API;
using Quaberia.SAAS.Mintsoft.API.Model;

namespace Quaberia.SAAS.Mintsoft.Tasks
{
    /// <summary>
    /// Base for the exports: reads the list resource page by page, with the filters of the task, and
    /// writes each record to the output file after ProcessRecord.
    /// </summary>
    public abstract class BaseMintsoftExportTask<TMintsoft> : BaseMintsoftTask<TMintsoft> where TMintsoft : BaseMintsoftObject, new()
    {
        public BaseMintsoftExportTask()
        {
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"mintsoft_export_{RootElement.ToLower()}.xml");
        }

        [Category("File Settings")]
        [DisplayName("Output File")]
        [Description("The file to write the exported records to.")]
        public QuaberiaObject OutputFile { get; set; }

        protected abstract string Resource { get; }

        protected abstract void AssignCustomQueryParameters(RestRequest request);

        protected virtual void ProcessRecord(TMintsoft record)
        {
        }

        protected override QuaberiaObject RunMintsoftInternal()
        {
            Progress.Update(0);

            using (var stream = OutputFile.OpenWrite("Output File", false, null, true))
            using (XmlWriter writer = XmlWriter.Create(stream, XmlWriterSettings))
            {
                WriteStartList(writer);

                // Pages of 100 are read until one comes back empty.
                for (var page = 1; !Progress.Cancelled; page++)
                {
                    var request = new MintsoftRestRequest(Resource);
                    request.AddQueryParameter(nameof(BaseMintsoftPagination.Limit), "100");
                    request.AddQueryParameter(nameof(BaseMintsoftPagination.PageNo), $"{page}");
                    AssignCustomQueryParameters(request);

                    List<TMintsoft> records = Client.Execute<List<TMintsoft>>(request).Data;
                    if (records == null || !records.Any())
                        break;

                    foreach (var record in records)
                    {
                        Log.Debug($"Exporting record with identifier, '{GetIdentifier(record)}'...");

                        ProcessRecord(record);

                        XmlSerializer.Serialize(writer, record);

                        OutCount++;
                    }
                }

                writer.WriteEndDocument();
            }

            InCount = OutCount;

            if (Progress.Cancelled)
            {
                LastResult = ResultCode.Cancelled;
            }
            else if (OutCount > 0)
            {
                LastResult = ResultCode.Success;
            }
            else
            {
                LastResult = ResultCode.SuccessNoData;
            }

            return OutputFile.ToTaskReturnFile();
        }
    }
}
