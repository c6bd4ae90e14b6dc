/*
 * Converts CSV rows into an XML document. BaseCsv calls InitialiseTask first, which opens the
 * output and writes the declaration and root start tag. Each data row then reaches RunInternalCsv,
 * which writes one row element holding each column as a child element or as an attribute, named by
 * the cleaned column names. CleanupTask, run from BaseCsv's finally, closes the root and document
 * unless the writer failed. SetTaskReturnValue then hands back OutputFile.
 */
namespace Quaberia.Documents.CSV
{
	using System;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Xml;

    using Quaberia.Core;
    using Quaberia.Core.Attributes;
    using Quaberia.Core.Extensions;
    using Quaberia.Core.Interfaces;
    using Quaberia.Core.Objects;
    using Quaberia.Documents.Csv;

    /// <summary>
    /// Converts a CSV file into an XML file.
    /// </summary>
    [Serializable]
    [System("Files", "XML")]
    [System("Files", "CSV")]
    [Task("CSV To XML", "Workflow")]
    [HelpLink("csv/csv-to-xml.html")]
    public class CsvToXml : BaseCsv
    {
        #region Task Properties

        [Category("CSV Settings")]
        [DisplayName("Input")]
        [Description("The absolute or relative file path on the local computer or network to the CSV file or the CSV data itself to convert to XML.")]
        public override QuaberiaObject InputFile
        {
            get { return base.InputFile; }
            set { base.InputFile = value; }
        }

		[Category("XML Settings")]
        [DisplayName("Output File")]
        [Description("An absolute or relative file path on the local computer or network to save the converted XML file to. See the Quaberia Objects article if you require more information on how the Quaberia Object file value works.")]
		public QuaberiaObject OutputFile { get; set; }

		[Category("XML Settings")]
		[DisplayName("Root")]
        [Description("The name to use for the root XML element in the generated Output File.")]
        public QuaberiaObject Root { get; set; }

		[Category("XML Settings")]
		[DisplayName("Row")]
        [Description("The XML element name to use for each row in the generated Output File.")]
		public QuaberiaObject Row { get; set; }

		[Category("XML Settings")]
		[DisplayName("Export As Elements")]
        [Description("Set to true to output the value of each column as an XML element node, or false to output them as XML attributes. Defaults to true.")]
		public bool ExportAsElements { get; set; }

		[Browsable(false)]
		public char Separator { get; set; }

        [Browsable(false)]
        public QuaberiaObject Column { get; set; }

        #endregion

        #region Constructors

        public CsvToXml()
        {
            Name = "CSV To XML";
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "csv_to_xml.xml");
            Root = new QuaberiaObject(QuaberiaObjectType.StaticValue, "Root");
            Row = new QuaberiaObject(QuaberiaObjectType.StaticValue, "Row");
            ExportAsElements = true;
        }

		#endregion

		#region BaseCsv Overrides

		/// <summary>
		/// Root and Row are read to strings once per run, so every row element uses the same name.
		/// </summary>
		protected override void InitialiseTask()
		{
            string root = Root;
			_workingRow = Row;

            XmlWriterSettings settings = new XmlWriterSettings();
            // With character checking off, the writer does not reject invalid characters, so
            // CleanInvalidXmlChars is what keeps them out of cell text.
            settings.CheckCharacters = false;
            // Closing the writer also closes _outputStream.
            settings.CloseOutput = true;
            settings.ConformanceLevel = ConformanceLevel.Auto;
            settings.Indent = true;

			_outputStream = OutputFile.OpenWrite("Output File", false);
            _xmlWriter = XmlWriter.Create(_outputStream, settings);
            _xmlWriter.WriteStartDocument();
            _xmlWriter.WriteStartElement(root);
            // Setting Success up front keeps BaseCsv from turning an Unknown result into Fail. An
            // input with no data rows has InCount 0 and ends as SuccessNoData.
            LastResult = ResultCode.Success;
		}

        /// <summary>
        /// Replaces invalid XML identifier characters in given column names
        /// </summary>
        /// <param name="columnName">The original column name</param>
        /// <returns>Replaced column name with invalid chars replaced</returns>
        protected override string CleanupColumnName(string columnName)
        {
            // EncodeName escapes characters that are not valid in XML names, e.g. "Order Id"
            // becomes "Order_x0020_Id" and "1st" becomes "_x0031_st"; generated names such as "F1"
            // pass through unchanged.
            string ret = XmlConvert.EncodeName(columnName);
            // Colons survive EncodeName and would be read as a namespace prefix, so they get the
            // same escape form: "a:b" becomes "a_x003A_b".
            if (ret.Contains(":"))
            {
                return ret.Replace(":", "_x003A_");
            }

            return ret;
        }

		protected override void RunInternalCsv(string[] element)
		{
            try
            {
                _xmlWriter.WriteStartElement(_workingRow);

                // Stops at the shorter of header and row, so cells beyond the known columns are
                // not written.
                for (int x = 0; x < _columnNames.Length && x < element.Length; x++)
                {
                    if (ExportAsElements)
                    {
                        _xmlWriter.WriteElementString(_columnNames[x], CleanInvalidXmlChars(element[x]));
                    }
                    else
                    {
                        _xmlWriter.WriteAttributeString(_columnNames[x], CleanInvalidXmlChars(element[x]));
                    }
                }
            }
            finally
            {
                // If a write failed and left the writer in Error state, the row is not closed. The
                // result becomes Cancelled and _break stops BaseCsv, which logs the exception as a
                // row error.
                if (_xmlWriter.WriteState != WriteState.Error)
                {
                    _xmlWriter.WriteEndElement();
                }
                else
                {
                    LastResult = ResultCode.Cancelled;
                    _break = true;
                }
            }
		}

		protected override void CleanupTask()
		{
            if (_xmlWriter != null)
            {
                // After an error the end tags are skipped, because the writer can no longer accept
                // writes; it is only closed.
                if (_xmlWriter.WriteState != WriteState.Error)
                {
                    _xmlWriter.WriteEndElement();
                    _xmlWriter.WriteEndDocument();
                }

                _xmlWriter.Close();
                _xmlWriter = null;
            }

			// Also covers a failure in XmlWriter.Create, when the stream is open but no writer
			// exists to close it.
			if (_outputStream != null)
			{
				_outputStream.Dispose();
			}
		}

        protected override void SetTaskReturnValue(ref QuaberiaObject rtnVal)
        {
            rtnVal = OutputFile.ToTaskReturnFile();
        }

		#endregion

        #region Private Methods

        private string CleanInvalidXmlChars(string text)
        {
            return new string(text.Where((ch, i) => System.Xml.XmlConvert.IsXmlChar(ch)
                || (i + 1 < text.Length && System.Xml.XmlConvert.IsXmlSurrogatePair(text[i + 1], ch))
                || (i > 0 && System.Xml.XmlConvert.IsXmlSurrogatePair(ch, text[i - 1]))).ToArray());
        }

        #endregion

        #region Private Fields

        private string _workingRow;
		private Stream _outputStream;
        private XmlWriter _xmlWriter;

        #endregion

        public override void Upgrade(Version serializedVersion)
        {   
            Version upgradesApplicableUpTo = new Version("2.1.7");
            
            if (ShouldUpgrade(serializedVersion, upgradesApplicableUpTo))
            {
                // Rebuilds the newer settings from the hidden legacy Separator and Column values
                // and resets the delimiter to a quotation mark.
                QuaberiaSeparator = new QuaberiaObject(QuaberiaObjectType.StaticValue, Separator);
                QuaberiaDelimiter = new QuaberiaObject(QuaberiaObjectType.StaticValue, "\"");
                ColumnPrefix = Column;
            }
        }
	}
}
