/*
 * Reads a Winparf export line by line, turns each semicolon-delimited record into a typed object
 * chosen by its first field, and serializes the collected Winparf model to the output file. Header
 * records (SH, ARTICLE) start entries that later detail records (SA/SG, ARTMAG) attach to, so
 * input order matters. A line that fails to parse is kept as a ParseError and reading continues. A
 * failure opening a file or serializing fails the whole run.
 */
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Common.Serialization;
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Quaberia.EPOS.Winparf.Objects;

namespace Quaberia.EPOS.Winparf
{
    /// <summary>
    /// A task to convert Winparf exported text file to XML.
    /// </summary>
    [Serializable]
    [Task("Convert to XML", "Workflow")]
    [SystemAttribute("Other", "Winparf")]
    public class ConvertToXml : Task
    {
        /// <summary>
        /// The file exported from Winparf.
        /// </summary>
        [Category("File Settings")]
        [DisplayName("Input File")]
        [Description("The file exported from Winparf.")]
        public QuaberiaObject InputFile { get; set; }

        /// <summary>
        /// The file to output the converted data to.
        /// </summary>
        [Category("File Settings")]
        [DisplayName("Output File")]
        [Description("The file to output the converted data to.")]
        public QuaberiaObject OutputFile { get; set; }

        /// <summary>
        /// Initialises a new instance of the <see cref="ConvertToXml"/> class.
        /// </summary>
        public ConvertToXml()
        {
            // InputFile starts with no file name and must be set before running, while OutputFile
            // defaults to winparf_converted.xml.
            Name = "Convert to XML";
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "winparf_converted.xml");
        }

        /// <summary>
        /// Executes the task.
        /// </summary>
        /// <param name="progress">The <see cref="IProgress"/> to handle progress event reporting.</param>
        /// <param name="log">The <see cref="ILog"/> to handle log event reporting.</param>
        /// <param name="input">The <see cref="QuaberiaObject"/> input from a previous task.</param>
        /// <returns>The output <see cref="QuaberiaObject"/> after the task has completed execution.</returns>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            QuaberiaObject rtnVal = new QuaberiaObject();

            try
            {
                Winparf.Objects.Winparf winparf = new Winparf.Objects.Winparf();
                int inCount = 0;

                using (Stream stream = InputFile.OpenRead("Input File"))
                {
                    using (StreamReader sr = new StreamReader(stream))
                    {
                        // The output stream is opened before any input is parsed, but the model is
                        // written only after the whole input has been read into memory.
                        using (Stream outStream = OutputFile.OpenWrite("Output File", false, null, true))
                        {
                            // Taken once as a float so the progress ratio is computed in floating
                            // point; an empty input ends the loop at once, so this is never
                            // divided by zero.
                            float totalLength = sr.BaseStream.Length;
                            string currentRecord = String.Empty;
                            string recordType = String.Empty;

                            while (!sr.EndOfStream)
                            {
                                try
                                {
                                    currentRecord = sr.ReadLine();
                                    // The type is the text before the first semicolon, untrimmed,
                                    // so "SH;..." gives "SH". An empty line gives an empty string,
                                    // which matches no case.
                                    recordType = currentRecord.Split(';')[0];

                                    // Unlisted types add nothing to the model but still count
                                    // toward InCount, as does every failed line.
                                    switch (recordType)
                                    {
                                        case "AD":
                                            winparf.StockAdjustments.Add(new StockAdjustment(currentRecord));
                                            break;
                                        case "EX":
                                            winparf.StockTransfers.Add(new StockTransfer(currentRecord));
                                            break;
                                        case "IS":
                                            winparf.StockTakes.Add(new StockTake(currentRecord));
                                            break;
                                        case "SP":
                                            winparf.SalesPayments.Add(new SalesPayment(currentRecord));
                                            break;
                                        case "SH":
                                            winparf.SalesHeaders.Add(new SalesHeader(currentRecord));
                                            break;
                                        // SA and SG lines belong to the most recently read SH
                                        // header; if none has been read yet, Last() throws and the
                                        // line becomes a parse error.
                                        case "SA":
                                        case "SG":
                                            winparf.SalesHeaders.Last().SalesLines.Add(new SalesLine(currentRecord));
                                            break;
                                        case "ARTICLE":
                                            winparf.StockArticles.Add(new StockArticle(currentRecord));
                                            break;
                                        // ARTMAG lines attach to the last ARTICLE read, under the
                                        // same ordering rule as sales lines.
                                        case "ARTMAG":
                                            winparf.StockArticles.Last().StockLocations.Add(new StockLocation(currentRecord));
                                            break;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // The line text and exception message are kept so they are
                                    // serialized together with the parsed data.
                                    winparf.ParseErrors.Add(new ParseError(currentRecord, ex.Message));
                                }

                                inCount++;

                                // Progress is byte position over total length; for example,
                                // position 500 of 2000 bytes gives 25. The reader buffers ahead of
                                // the lines it returns, so the value rises in steps.
                                progress.Update(Convert.ToInt32((((float)sr.BaseStream.Position / totalLength) * 100F)));
                            }

                            // OutCount counts top-level records only, so sales lines and stock
                            // locations attached to their parents are not included.
                            base.ErrorCount = winparf.ErrorCount;
                            base.InCount = inCount;
                            base.OutCount = winparf.Count;

                            outStream.Serialize(winparf);
                        }
                    }
                }

                LastResult = ResultCode.Success;
            }
            catch (Exception ex)
            {
                // Failures here are logged, not rethrown, so progress still completes and the task
                // returns normally.
                LastResult = ResultCode.Fail;
                log.Error(ex);
            }

            progress.Complete();

            return rtnVal;
        }
    }
}
