namespace Quaberia.Documents.Csv
{
	using System;
	using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Text;
    using Microsoft.VisualBasic.FileIO;

    using Quaberia.Core;
    using Quaberia.Core.Extensions;
	using Quaberia.Core.Interfaces;
	using Quaberia.Core.Objects;
    using Quaberia.Core.Serializers;

    /// <summary>
    /// This base class reads a delimited input row by row. It passes each non-blank data row to
    /// RunInternalCsv, and subclasses hook into setup, cleanup and the return value.
    /// </summary>
    [Serializable]
    public abstract class BaseCsv : Task
    {
        #region Abstract Methods

        protected abstract void RunInternalCsv(string[] element);

        #endregion

        #region Task Properties

		[System.Xml.Serialization.XmlIgnore]
		protected string[] _columnNames;

		[System.Xml.Serialization.XmlIgnore]
		protected IProgress _progress;

		[System.Xml.Serialization.XmlIgnore]
		protected ILog _log;

		[System.Xml.Serialization.XmlIgnore]
		protected QuaberiaObject _input;

		/// <summary>
		/// A subclass sets this to stop the row loop early. Every run resets it.
		/// </summary>
		protected bool _break;

		private string _workingColumnPrefix;

        #endregion

        #region Task Properties

        [Category("CSV Settings")]
        [DisplayName("Include Headers")]
        [Description("Set this to true to interpret the first row of the Input as column names. Column names are used when generating the Context Variables.")]
        public bool Headers { get; set; }

        [Category("CSV Settings")]
        [DisplayName("Separator")]
        [Description("The column separator used in the Input, for a CSV file this will be a comma, for tab delimited use \\t.")]
        public QuaberiaObject QuaberiaSeparator { get; set; }

		[Category("CSV Settings")]
		[DisplayName("Delimiter")]
        [Description("The column delimiter used in the Input. This is often a quotation mark.")]
		public QuaberiaObject QuaberiaDelimiter { get; set; }

        [Category("CSV Settings")]
        [DisplayName("Encoding Type")]
        [Description("The encoding to use when parsing the Input.")]
        public EncodingType EncodingType { get; set; }

        [Category("CSV Settings")]
        [DisplayName("Column Name Prefix")]
        [Description("The prefix that will be used with the Column Index for auto generated Column names (only applicable if Headers are not specified). Column names are used when generating the Context Variables.")]
        public QuaberiaObject ColumnPrefix { get; set; }

        public virtual QuaberiaObject InputFile { get; set; }

        #endregion

        #region Constructors

		public BaseCsv()
        {
			InputFile = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            QuaberiaSeparator = new QuaberiaObject(QuaberiaObjectType.StaticValue, ",");
			QuaberiaDelimiter = new QuaberiaObject(QuaberiaObjectType.StaticValue, "\"");
            ColumnPrefix = new QuaberiaObject(QuaberiaObjectType.StaticValue, "F");
            EncodingType = EncodingType.UTF8;
            Headers = true;
        }

        #endregion

        #region Implementation

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            QuaberiaObject rtnVal = new QuaberiaObject();

			_progress = progress;
			_log = log;
			_input = input;
			_break = false;
			_columnNames = null;
			Stream fileStream = null;

            try
            {
                // This runs before parsing, so output opened by a subclass already exists when the
                // first row arrives.
                InitialiseTask();

                // now process the file
                _workingColumnPrefix = ColumnPrefix;
				string workingSeparator = QuaberiaSeparator;
				string workingDelimiter = QuaberiaDelimiter;

                // Unescaping lets a setting such as "\t" stand for a tab character.
                workingSeparator = workingSeparator.Unescape();
				workingDelimiter = workingDelimiter.Unescape();

                Encoding encoding = EncodingType.GetEncoding();

                // Scan the file to get the total lines
				using (fileStream = InputFile.OpenRead("Input"))
				{
					// The input is read once in full to count rows, so progress can be shown as a
					// percentage. The second read below does the actual processing.
					using (TextFieldParser countParser = InitialiseTextFieldParser(workingSeparator, fileStream, encoding))
					{
						InCount = GetLineCountFromTextFieldParser(countParser, workingSeparator, workingDelimiter);
					}
				}

				// This stream is assigned outside a using block. The finally block disposes it,
				// even if parsing throws.
				fileStream = InputFile.OpenRead("Input");
				using (TextFieldParser csvParser = InitialiseTextFieldParser(workingSeparator, fileStream, encoding))
                {
                    int row = 0;
					bool processingFirstRow = true;

                    while (!csvParser.EndOfData)
                    {
						try
						{
							string[] currentLineElements = GetNextRow(csvParser, workingSeparator, workingDelimiter);
							// The row counter includes blank lines, so it keeps pace with the
							// count pass only approximately.
							row++;

							// check to see if this line is blank
							if (IsLineEmpty(currentLineElements))
							{
								continue;
							}
							
							// here we check to see if this is the header row, if so we will contain as the column identifiers
                            if (processingFirstRow)
                            {
								if (Headers)
								{
									// Only the first non-blank line counts as the header, because
									// blank lines are skipped earlier.
									PopulateColumnNamesFromLine(currentLineElements);
									processingFirstRow = false;

									// as this was a header row, decrement the current row by one
									row--;
									continue;
								}
								else
								{
									processingFirstRow = false;
								}
                            }

							// this will handle situations when the header row is not defined (or the header row contains less columns then an individual row)
							UpdateColumnNamesFromLine(currentLineElements);

							// process this row
							RunInternalCsv(currentLineElements);

							OutCount++;

							// Break requested by subtask. This can occur from validation processes.
							if (_break)
							{
								break;
							}

							// If InCount is 0 the ratio would be infinite, but that cannot happen
							// here, because the count pass found every row this loop reaches.
							progress.Update(Convert.ToInt32(((double)row / InCount) * 100));
						}
						catch (Exception iex)
						{
							// A bad row is logged and counted, and the loop carries on with the
							// next row unless a break has been requested.
							log.Error($"Error processing row {row}", iex);
							ErrorCount++;

							// Break requested by subtask. This can occur from validation processes.
							if (_break)
							{
								break;
							}
						}
                    }

                    // LastResult is still Unknown only if no row ran, so treat that case as a
                    // failure.
                    if (LastResult == ResultCode.Unknown)
                    {
                        LastResult = ResultCode.Fail;
                    }
                }

                if (!_break && LastResult.Success())
                {
                    if (InCount == 0)
                    {
                        LastResult = ResultCode.SuccessNoData;
                    }
                    else
                    {
                        LastResult = ResultCode.Success;
                    }
                }

                SetTaskReturnValue(ref rtnVal);
            }
			catch (Exception ex)
			{
				log.Error(ex.Message);
				LastResult = ResultCode.Cancelled;
			}
            finally
            {
                if (fileStream != null)
                {
                    fileStream.Dispose();
                    fileStream = null;
                }

                // Cleanup always runs, so a subclass can close its output even after an abort.
                CleanupTask();
            }

            progress.Complete();
            return rtnVal;
        }

		private TextFieldParser InitialiseTextFieldParser(string workingSeparator, Stream sourceStream, Encoding encoding)
		{
			TextFieldParser ret = new TextFieldParser(sourceStream, encoding);
			ret.TextFieldType = FieldType.Delimited;
			ret.Delimiters = new string[] { workingSeparator };
			return ret;
		}

		/// <summary>
		/// Rows are counted the same way the main loop reads them, with blank lines and the header
		/// excluded. A row that fails to parse still counts as one.
		/// </summary>
		private int GetLineCountFromTextFieldParser(TextFieldParser textFieldParser, string separator, string delimiter)
		{
			int ret = 0;
			bool processingFirstRow = true;
			while (!textFieldParser.EndOfData)
			{
				try
				{
					string[] currentLineElements = GetNextRow(textFieldParser, separator, delimiter);

					// check to see if this line is blank
					if (IsLineEmpty(currentLineElements))
					{
						continue;
					}

					if (!processingFirstRow || !Headers)
					{
						ret++;
					}

					processingFirstRow = false;
				}
				catch (Exception)
				{
					// if we get an error here, we will just increment the InCount and move on
					ret++;
				}
			}

			return ret;
		}

		private string[] GetNextRow(TextFieldParser csvParser, string separator, string delimiter)
		{
			// TextFieldParser.ReadLine returns the raw line, and all field splitting is done by
			// ProcessLine.
			string line = csvParser.ReadLine();
			bool endOfRow;
			List<string> elements = ProcessLine(line, separator, delimiter, false, out endOfRow);

			// only worry about this if we have rows to process
			if (elements.Count > 0)
			{
				// if this is not the end of the row, handle the fact that we have a row return character within
				while (!endOfRow && !csvParser.EndOfData)
				{
					line = csvParser.ReadLine();
					List<string> addtlElements = ProcessLine(line, separator, delimiter, true, out endOfRow);

					// Concat the first element with the last of the original set
					if (addtlElements.Count > 0)
					{
						// A quoted field that spans lines is rejoined with "\n". For example,
						// "a,\"b" followed by "c\",d" gives ["a","b\nc","d"].
						elements[elements.Count - 1] = $"{elements.Last()}\n{addtlElements.First()}";

						// Only need to concat if we have more than the added last element
						if (addtlElements.Count > 1)
						{
							elements.AddRange(addtlElements.Skip(1));
						}
					}
					else
					{
						// we have reached the extent of the line, we need to retain the newline character.
						int pos = elements.Count - 1;
						// A blank line inside a quoted field still adds its newline to that field.
						elements[pos] = $"{elements[pos]}\n";
					}
				}
			}

			return elements.ToArray();
		}
		
		private List<string> ProcessLine(string line, string separator, string delimiter, bool elementContinuedFromPreviousLine, out bool endOfRow)
		{
			List<string> elements = new List<string>();
			endOfRow = true;

			if (!String.IsNullOrEmpty(line))
			{
				// a line that ends with the separator has one more, empty, field
				bool endsWithSeparator = line.EndsWith(separator);
				while (!String.IsNullOrEmpty(line))
				{
					// instantiate element
					string element = String.Empty;

					// if element is continued from last line, read continued element
					if (elementContinuedFromPreviousLine)
					{
						// The continuation mode starts inside an open quote, so no opening
						// delimiter is skipped.
						element = ReadElement(separator, delimiter, ref line, out endOfRow, true);
						elementContinuedFromPreviousLine = false;
					}
					else
					{
						// if start of element, handle element wrapped in delimiters
						if (!String.IsNullOrEmpty(delimiter) && line.StartsWith(delimiter))
						{
							element = ReadElement(separator, delimiter, ref line, out endOfRow);
						}
						else
						{
							// otherwise, find index of separator: if not found, element occupies to end of line
							int separatorIndex = line.IndexOf(separator);
							if (separatorIndex > -1)
							{
								element = line.Substring(0, separatorIndex);
								line = line.Substring(separatorIndex + separator.Length);
							}
							else
							{
								element = line;
								line = string.Empty;
							}
						}
					}

					// Fix any 'escaped' delimiters that will appear as doubled delimiter values
					if (delimiter.Length > 0)
					{
						// A doubled delimiter inside a field means a literal delimiter, so ""
						// becomes ".
						element = element.Replace($"{delimiter}{delimiter}", delimiter);
					}
					
					// add element to collection
					elements.Add(element);
				}

				if (endOfRow && endsWithSeparator)
				{
					elements.Add(String.Empty);
				}
			}
			else
			{
				// if line is empty, ensure final element is added if line started with element continuation
				endOfRow = !elementContinuedFromPreviousLine;
			}

			return elements;
		}
		
		private string ReadElement(string separator, string delimiter, ref string line, out bool endOfRow, bool elementContinuedFromPreviousLine = false)
		{
			string element = String.Empty;
			endOfRow = true;

			// set index of search; if continued from previous line, start at 0, otherwise 1 to skip first delimiter
			int index = line.IndexOf(delimiter, (elementContinuedFromPreviousLine ? 0 : delimiter.Length));

			while (index > -1)
			{
				// ensure delimiter is not doubled, which indicates a delimiter within the element
				if ((line.Length > index + delimiter.Length ? line.Substring(index + delimiter.Length, delimiter.Length) : String.Empty) != delimiter)
				{
					// extract element from within delimiters
					element = line.Substring((elementContinuedFromPreviousLine ? 0 : delimiter.Length),
						(elementContinuedFromPreviousLine ? index : index - delimiter.Length));
					
					// cut off processed element and delimited from line
					line = line.Substring(index + delimiter.Length);
					// check to see if line starts with separator, remove if it does
					if (line.StartsWith(separator))
					{
						line = line.Substring(separator.Length);
					}

					break;
				}

				// set search index to character following doubled delimiter
				index += delimiter.Length;
				// The search resumes after the doubled pair. For example, at "a""b" with the first
				// quote found at 1, the next search starts at 4.
				index = line.IndexOf(delimiter, index + 1);
			}

			// if closing delimiter not found, element continues to next line
			if (index == -1)
			{
				// No closing delimiter was found, so the rest of the line belongs to the field and
				// the row continues on the next physical line.
				element = line.Substring(elementContinuedFromPreviousLine ? 0 : delimiter.Length);
				endOfRow = false;
				line = string.Empty;
			}

			return element;
		}

        private bool IsLineEmpty(string[] elements)
        {
            foreach (string element in elements)
            {
                if (!string.IsNullOrEmpty(element))
                {
                    return false;
                }
            }

            return true;
        }

		private void PopulateColumnNamesFromLine(string[] currentLineElements)
		{
			// This array is reused from the parsed line, so the header cells are overwritten in
			// place with their cleaned names.
			_columnNames = currentLineElements;
			for (int x = 0; x < _columnNames.Length; x++)
			{
			    _columnNames[x] = CleanupColumnName(_columnNames[x]);

                if (string.IsNullOrEmpty(_columnNames[x]))
				{
			        // An empty header cell falls back to the prefix plus the column's position
			        // counting from 1, such as "F3".
			        _columnNames[x] = CleanupColumnName($"{_workingColumnPrefix}{x + 1}");
				}
			}
		}

		private void UpdateColumnNamesFromLine(string[] currentLineElements)
		{
			// Names are generated only for columns beyond the known ones. Existing names are never
			// renamed.
			if (_columnNames == null || currentLineElements.Length > _columnNames.Length)
			{
                List<string> columns = null;
                if (_columnNames == null)
                {
                    columns = new List<string>();
                }
                else
                {
                    columns = new List<string>(_columnNames);
                }

				for (int x = columns.Count; x < currentLineElements.Length; x++)
				{
                    columns.Add(CleanupColumnName($"{_workingColumnPrefix}{x + 1}"));
				}

                _columnNames = columns.ToArray();
                columns = null;
			}
		}
            #endregion

		#region Virtual Methods

        protected virtual void InitialiseTask()
        {
        }

        protected virtual void CleanupTask()
		{
		}

        protected virtual void SetTaskReturnValue(ref QuaberiaObject rtnVal)
        {
        }

        protected virtual string CleanupColumnName(string columnName)
        {
            return columnName;
        }

		#endregion
    }
}
