/*
 * Runs a ChatGPT task over a file of records. It resolves the connection, reads a container of
 * records from the input file and passes each record to the subclass's ProcessRecord. It then
 * writes the whole container, with responses and errors, to the output file. Connection and Client
 * are set before the loop so ProcessRecord can use them, and Index holds the position of the
 * current record. A ConnectionException ends the whole run, while any other failure is stored on
 * that record and the loop goes on. Cancellation stops the loop, but the container is still
 * written.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Xml;
using Quaberia.AI.ChatGpt.Api;
using Quaberia.AI.ChatGpt.Objects;
using Quaberia.Common.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.AI.ChatGpt.Tasks
{
    [System("Other", "ChatGPT")]
    public abstract class BaseChatGptTask<TContainer, TRecord> : Core.Task, ILicense
        where TContainer : IChatGptContainer<TRecord>
        where TRecord : IChatGptRecord
    {
        protected ChatGptConnection Connection { get; private set; }
        protected ChatGptClient Client { get; private set; }
        protected int Index { get; private set; }

        [Category("Connection Settings")]
        [DisplayName("ChatGPT Connection")]
        [Description("The connection details for ChatGPT.")]
        [Editor(typeof(ConnectionTypeEditor<ChatGptConnection>), typeof(UITypeEditor))]
        public ConnectionPointer<ChatGptConnection> ConnectionPointer { get; set; }

        [Category("File Settings")]
        [DisplayName("Input File")]
        [Description("The file containing the records you wish to process.")]
        public QuaberiaObject InputFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Output File")]
        [Description("The file to save the exported records to.")]
        public QuaberiaObject OutputFile { get; set; }

        /// <summary>
        /// dataType names the default files; for example "chat_completion" gives
        /// chat_gpt_chat_completion_input.xml and chat_gpt_chat_completion_output.xml.
        /// </summary>
        public BaseChatGptTask(string dataType)
        {
            ConnectionPointer = new ConnectionPointer<ChatGptConnection>();
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"chat_gpt_{dataType}_input.xml");
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"chat_gpt_{dataType}_output.xml");
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            QuaberiaObject output = new QuaberiaObject(QuaberiaObjectType.StaticValue);

            XmlWriterSettings writerSettings = new XmlWriterSettings();
            writerSettings.Indent = true;
            writerSettings.Encoding = RunTime.DefaultEncoding;
            writerSettings.CloseOutput = true;
            writerSettings.CheckCharacters = false;

            //
            // Get the data and update the appropriate values
            //
            try
            {
                // A null connection is not an exception here; it falls to the else branch, which
                // logs the error and sets a Fail result without opening either file.
                Connection = ConnectionPointer.GetConnection(Parent.ConnectionService);

                if (Connection != null)
                {
                    Client = new ChatGptClient(Connection);

                    using (Stream inputStream = InputFile.OpenRead("Input File"))
                    using (Stream outputStream = OutputFile.OpenWrite("Output File", false))
                    {
                        TContainer container = SerializeStreamHelper.Deserialize<TContainer>(inputStream);

                        // InCount is the divisor of the progress percentage below.
                        InCount = container.Records.Count;

                        for (int i = 0; i < container.Records.Count; i++)
                        {
                            Index = i;
                            TRecord record = container.Records[i];

                            // check if we have been cancelled
                            if (progress.Cancelled)
                            {
                                break;
                            }

                            try
                            {
                                ProcessRecord(container, record);

                                OutCount++;
                            }
                            catch (ConnectionException)
                            {
                                // Connection failures leave the using block before Serialize, so
                                // no output is written. The outer handler logs the failure, sends
                                // the connection failure report and fails the task.
                                throw;
                            }
                            catch (Exception ex)
                            {
                                // Replaces any errors already on the record with this single
                                // message.
                                record.Errors = new List<Error>() { new Error() { Name = "Error", Description = ex.Message } };
                                log.Error(ex);
                                ErrorCount++;
                            }

                            // Counts both successes and errors as done; for example, 3 of 4
                            // records handled gives 3 / 4 * 100 = 75.
                            progress.Update((int)((float)(OutCount + ErrorCount) / InCount * 100));
                        }

                        // Written after a cancel too, so records that were not reached keep their
                        // input values in the output.
                        SerializeStreamHelper.Serialize(outputStream, container);
                    }

                    // Cancel takes priority over the record count. An empty input gives SuccessNoData
                    // even though an empty container is still written.
                    LastResult = progress.Cancelled ? ResultCode.Cancelled :
                                 InCount > 0 ? ResultCode.Success : ResultCode.SuccessNoData;
                }
                else
                {
                    log.Error($"No connection to {"ChatGPT"} has been selected in the " +
                              $"task settings.");
                    LastResult = ResultCode.Fail;
                }
            }
            catch (ConnectionException ce)
            {
                log.Error(ce);
                EmailReportHelper.SendConnectionFailureReport(ce, Parent, log);
                LastResult = ResultCode.Fail;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                LastResult = ResultCode.Fail;
            }

            // Reached on every outcome, because all exceptions are caught above.
            progress.Complete();
            return output;
        }

        /// <summary>
        /// Fills the record in place. Throwing marks the record as an error, and a
        /// ConnectionException stops the whole run.
        /// </summary>
        protected abstract void ProcessRecord(TContainer container, TRecord record);
    }
}
