/*
 * Base for the HTTP query tasks. RunInternal builds the request URL from the connection text plus
 * a method parameter, posts the text a subclass returns from GetParamList, parses the reply as XML
 * and writes it to OutputFile. Subclasses set Method in their constructors and override Validation
 * and GetParamList. Validation runs first and its messages are only logged, so a run goes ahead
 * even when problems are reported. A reply whose root element is PsaError becomes an exception
 * carrying that element's text.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Core;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.VelriRen
{
	[Serializable]
	public class VelriRenQuery : PersistentTask, ILicense
	{
		/// <summary>
		/// XmlIgnore keeps the logger out of XML serialisation; it is set again at the start of
		/// each RunInternal call.
		/// </summary>
		[XmlIgnore] private ILog _log;

		#region Parameters

		[Category("Velriren Settings")]
		[DisplayName("Method")]
		[Description("The VelriRen API call to use.")]
		public string Method { get; set; }

		[Category("Velriren Settings")]
		[DisplayName("Output File")]
		[Description("The file to save the VelriRen data to.")]
		public QuaberiaObject OutputFile { get; set; }

		#endregion

		#region Constructor
		public VelriRenQuery()
		{
			this.Name = "Query"; 
			this.OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
		}
		#endregion

		#region Overrides
		public virtual string GetParamList() { return String.Empty; }
		public virtual string Validation() { return String.Empty; }

		protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			_log = log;
			QuaberiaObject quaberiaObject = new QuaberiaObject();
			// An empty output path is replaced by a new temporary file, and that path stays in
			// OutputFile for later runs.
			if ((string)OutputFile == string.Empty)
			{
				OutputFile = (QuaberiaObject)Path.GetTempFileName();
			}

			if (HasConnection)
			{
				XmlDocument xmlDoc = new XmlDocument();
				string validationMessages = string.Empty;

				// Method is appended as "&method=<Method>", for example "&method=CreateBatch" for
				// GetBatch.
				string baseUrl = String.Format("{0}&method={1}", Connection.ToString(), this.Method);

				validationMessages = Validation();
				if (validationMessages.Length > 0) _log.Error(validationMessages);

				DataFlow.HttpSource.SetUrl(baseUrl);
				// GetParamList is called here, after Validation, and can have side effects:
				// GetBatch stores a new batch id and PostBatch reads its input file.
				DataFlow.HttpSource.SetPostData(GetParamList());

				using (System.IO.StreamReader sr = new System.IO.StreamReader(DataFlow.HttpSource.GetStream()))
				{
					using (System.IO.StreamWriter sw = new System.IO.StreamWriter((string)OutputFile))
					{
						// LoadXml throws if the reply is not well-formed XML, before anything is
						// written; otherwise the file receives the parsed document's InnerXml
						// rather than the raw reply.
						xmlDoc.LoadXml(sr.ReadToEnd());
						sr.Close();
						sw.Write(xmlDoc.InnerXml.ToString());
					}
				}
				// The test reads the written file back, while the message comes from the document
				// in memory.
				if (checkXML((string)OutputFile, "PsaError"))
				{
					throw new Exception(xmlDoc.SelectSingleNode("PsaError").InnerText);
				}

				quaberiaObject.Type = QuaberiaObjectType.FileValue;
				quaberiaObject.Value = OutputFile;
				this.LastResult = ResultCode.Success;
			}
			else
			{
				_log.Error("No Connection found");
				// With no connection nothing is sent, and an empty QuaberiaObject is returned.
				LastResult = ResultCode.Fail;
			}
			return quaberiaObject;
		}
		#endregion

		/// <summary>
		/// Counts matches of the XPath expression evaluated from the document root; a bare name
		/// such as "PsaError" matches only the root element.
		/// </summary>
		public bool checkXML(string filename, string searchNode)
		{

			System.Xml.XPath.XPathDocument xmlDoc = new System.Xml.XPath.XPathDocument(filename);
			return (xmlDoc.CreateNavigator().Select(searchNode).Count > 0);

		}
		/// <summary>
		/// Runs the same test on a loaded document, after writing its InnerXml into a memory stream
		/// with RunTime.DefaultEncoding.
		/// </summary>
		public bool checkXML(System.Xml.XmlDocument xmlDoc, string searchNode)
		{
			System.Xml.XPath.XPathDocument xmlDocument;
			using (MemoryStream stream = new MemoryStream(Quaberia.Core.RunTime.DefaultEncoding.GetBytes(xmlDoc.InnerXml)))
			{
				xmlDocument = new System.Xml.XPath.XPathDocument(stream);
			}
			return (xmlDocument.CreateNavigator().Select(searchNode).Count > 0);

		}
	}
}
