/*
 * Runs a single download from the subclass's endpoint, parses the XML reply, saves it to
 * OutputFile and counts the records by element name. The parsed document stays in xDoc so
 * subclasses can read it after the base run returns.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.IO;
using System.Xml.Linq;
using Quaberia.Core.Objects;
using static Quaberia.Core.Extensions.QuaberiaObjectExtensions;

namespace Quaberia.SAAS.ProSKU
{
    public abstract class ProSKUBaseExport : ProSKUBase
    {
        [Category(Consts.Categories.ExportSettings)]
        [DisplayName("Output File")]
        [Description("The file to save the exported records to.")]
        public QuaberiaObject OutputFile { get; set; }

        /// <summary>
        /// Set only after a download has been parsed; ProSKUBaseFilterableExport reads it straight
        /// after calling the base run.
        /// </summary>
        protected XDocument xDoc;

        public ProSKUBaseExport(string type) : base()
        {
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, string.Format(Consts.Files.OutputFile, type));
        }

        protected abstract string GetElementName();

        protected override QuaberiaObject RunProSKUInternal()
        {
            using (var outputFileStream = OutputFile.OpenWrite("Output File", false, null, true))
            {

                ProSKUConnection.ProSKUClient.Headers.Add("Content-Type", "application/xml");
                var url = string.Format(Consts.ApiUrl, GetEndpoint());
                Log.Debug($"Exporting from: {url}");
                var response = ProSKUConnection.ProSKUClient.DownloadString(url);

                // Because the reply is parsed before it is saved, a reply that is not well-formed
                // XML throws here and RunInternal reports Break.
                xDoc = XDocument.Parse(response);
                xDoc.Save(outputFileStream);
                this.OutCount = xDoc.Descendants(GetElementName()).Count();
            }

            return OutputFile.ToTaskReturnFile();
        }
    }
}
