/*
 * Downloads every record of one type with no filter and no progress reporting, and writes the
 * whole list to the output file. Subclasses only name the file and supply the factory; for
 * example, "customer_groups" gives prestashop_export_customer_groups.xml.
 */
using System.ComponentModel;
using System.IO;
using Quaberia.Core.Extensions;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects;
using Quaberia.Common.Serialization;

namespace Quaberia.Ecommerce.Prestashop
{
    public abstract class PrestashopBaseDownloadAll<T> : PrestashopBase<T> where T : BaseObject, new()
    {
        [Category("File Settings")]
        [DisplayName("Output File")]
        [Description("The file to output records to.")]
        public QuaberiaObject OutputFile { get; set; }

        public PrestashopBaseDownloadAll(string file)
        {
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"prestashop_export_{file}.xml");
        }

        protected override void RunPrestashopInternal()
        {
            using (var outStream = OutputFile.OpenWrite("Output File"))
            {
                var records = RecordFactory.GetAll();

                outStream.Serialize(records);

                OutCount = records.Count;
            }
        }
    }
}
