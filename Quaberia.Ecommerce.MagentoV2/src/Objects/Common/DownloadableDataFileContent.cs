/*
 * Holds a downloadable file's name and its data as a string; DownloadableDataLink and
 * DownloadableDataSample embed it for link and sample files.
 */
using System;
using System.Xml.Serialization;
using Quaberia.Core.Objects;

namespace Quaberia.Ecommerce.MagentoV2.Objects.Common
{
    // DownloadableDataFileContent -- auto-generated
    // Documentation at http://devdocs.magento.com/codelinks/attributes.html#DownloadableDataFileContent
    // Generated 2023-06-28T19:43:38+00:00
    // VERSION: "2.4.5"
    [Serializable()]
    public class DownloadableDataFileContent : CustomObject
    {
        public string file_data { get; set; }
        public string name { get; set; }
    }
}
