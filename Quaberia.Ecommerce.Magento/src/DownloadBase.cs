using System;
using System.Linq;
using Quaberia.Core.Objects;
using Quaberia.Core.Attributes;
using Quaberia.Ecommerce.Magento.XmlRpc;
using System.Xml.Serialization;
using System.IO;
using Quaberia.Common.Serialization;
using Quaberia.Ecommerce.Magento.Objects;
using Quaberia.Core.Interfaces;
using System.ComponentModel;
using Quaberia.Core.Extensions;

namespace Quaberia.Ecommerce.Magento
{
	/// <summary>
	/// Base class for file to API connectors that download XML-RPC objects from Magento.
	/// </summary>
	[Serializable]
	public abstract class DownloadBase : MagentoBase
	{
		#region [ Public Operations ]

		/// <summary>
		/// Gets or sets the file to output the downloaded objects to.
		/// </summary>
		/// <value>The output file.</value>
		[Category("File Settings"), DisplayName("Output File"), Description("The file to output records to")]
		public QuaberiaObject OutputFile { get; set; }

		#endregion [ Public Operations ]

		#region [ Constructors ]
		/// <summary>
		/// Initializes a new instance of a <see cref="DownloadBase"/> task.
		/// </summary>
		public DownloadBase(string fileType)
		{
			Name = "Download Base";
			// The default file name is built from the type, for example "customers" gives
			// "magento_export_customers.xml".
			OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, String.Format("magento_export_{0}.xml", fileType));
		}
		#endregion [ Constructors ]
	}
}
