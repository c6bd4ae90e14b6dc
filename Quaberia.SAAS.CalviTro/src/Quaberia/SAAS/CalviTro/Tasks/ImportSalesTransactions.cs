/*
 * Uploads sales transactions read from an XML input file to the CalviTro sales ledger web service,
 * one request per record, and splits them into success and fail XML files. RunCalviTroInternal
 * opens the three files and builds the serializer, mapper and writer settings. It then creates
 * both writers before enumerating PrevalidateRecords, because that lazy iterator writes rejected
 * duplicates straight to the fail writer. Each remaining record is mapped to the service's
 * SalesTransaction type and sent by ProcessTransaction with a freshly generated ticket, and the
 * response's ErrorID picks the output file. Successful records are registered in RunTime.Truth so
 * later runs with PreventReprocessing can skip them.
 */
using AutoMapper;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.ServiceModel.Channels;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Common.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.SAAS.CalviTro.Tasks
{
    using SalesLedger;

    [Task("Import Sales Transactions", "Workflow")]
    public class ImportSalesTransactions : CalviTroBase
    {
        [Category("File Settings")]
        [DisplayName("Fail File")]
        [Description("The file to save records which failed to upload.")]
        public QuaberiaObject FailFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Input File")]
        [Description("The file containing the records to upload to CalviTro")]
        public QuaberiaObject InputFile { get; set; }

        [Category("Import Settings")]
        [DisplayName("Prevent Reprocessing")]
        [Description("Prevent the same record being processed more than once.")]
        public bool PreventReprocessing { get; set; }

        [Category("File Settings")]
        [DisplayName("Success File")]
        [Description("The file to save successfully uploaded records to.")]
        public QuaberiaObject SuccessFile { get; set; }

        /// <summary>
        /// Used both as the root element expected in the input file and as the root written to the
        /// success and fail files.
        /// </summary>
        private const string elementName = "SalesTransactions";
        private MapperConfiguration mapperConfig;
        private XmlWriterSettings writerSettings;
        /// <summary>
        /// These fields are run state shared by RunCalviTroInternal, PrevalidateRecords and
        /// ProcessTransaction, and they are assigned during RunCalviTroInternal before the record
        /// loop uses them.
        /// </summary>
        private SalesLedgerServiceClient salesLedgerService;
        private XmlSerializer xmlSerializer;
        private XmlWriter successXmlWriter;
        private XmlWriter failXmlWriter;
        private IMapper mapper;

        public ImportSalesTransactions()
        {
            Name = "Import Sales Transactions";
            InputFile = new QuaberiaObject(QuaberiaObjectType.PreviousValue);
            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "calvitro_import_sales_transactions_success.xml");
            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "calvitro_import_sales_transactions_fail.xml");
        }

        protected override QuaberiaObject RunCalviTroInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            using (var inStream = InputFile.OpenRead("Input File"))
            using (var outSuccessStream = SuccessFile.OpenWrite("Success File", false, null, true))
            using (var outFailStream = FailFile.OpenWrite("Fail File", false, null, true))
            {
                var quaberiaSalesTransactions = SerializeStreamHelper.Deserialize<Objects.QuaberiaSalesTransactions>(inStream, elementName);
                // XmlSerializer rejects two types with the same XML type name in one namespace, so
                // the service's SalesTransaction base is renamed and the derived record takes the
                // name SalesTransaction, which becomes each written element's name.
                var originalOverrides = new XmlAttributes
                {
                    XmlType = new XmlTypeAttribute("CalviTro_SalesTransaction")
                };
                var postOverrides = new XmlAttributes
                {
                    XmlType = new XmlTypeAttribute("SalesTransaction")
                };
                var overrides = new XmlAttributeOverrides();
                overrides.Add(typeof(SalesTransaction), originalOverrides);
                overrides.Add(typeof(Objects.QuaberiaSalesTransaction), postOverrides);
                xmlSerializer = new XmlSerializer(typeof(Objects.QuaberiaSalesTransaction), overrides);

                InCount = quaberiaSalesTransactions.Transactions.Count;

                // Must run before the writers are created, since it builds writerSettings, and
                // before the loop, since it builds mapper.
                Initialise();
                using (successXmlWriter = XmlWriter.Create(outSuccessStream, writerSettings))
                using (failXmlWriter = XmlWriter.Create(outFailStream, writerSettings))
                {
                    // Each output file gets its root element even when no records are processed.
                    // The element is left open, and disposing each writer closes it.
                    WriteStartList(successXmlWriter);
                    WriteStartList(failXmlWriter);
                    if (quaberiaSalesTransactions.Transactions.Count > 0)
                    {
                        salesLedgerService = new SalesLedgerServiceClient();

                        // Rebuilds the service binding with the connection's keep-alive flag and
                        // timeouts. A Timeout of 60 gives 60-second open, close, send and receive
                        // limits.
                        var elements = salesLedgerService.Endpoint.Binding.CreateBindingElements();
                        var https = elements.Find<HttpsTransportBindingElement>();
                        if (https != null)
                        {
                            https.KeepAliveEnabled = Connection.KeepAlive;
                        }
                        var bnd = new CustomBinding(elements)
                        {
                            CloseTimeout = Connection.TimeoutTimespan,
                            OpenTimeout = Connection.TimeoutTimespan,
                            ReceiveTimeout = Connection.TimeoutTimespan,
                            SendTimeout = Connection.TimeoutTimespan
                        };
                        salesLedgerService.Endpoint.Binding = bnd;

                        // Duplicates are already written to the fail file inside
                        // PrevalidateRecords, so only unprocessed records reach
                        // ProcessTransaction.
                        foreach (var transaction in PrevalidateRecords(quaberiaSalesTransactions.Transactions))
                        {
                            {
                                var result = ProcessTransaction(transaction);
                                // Any positive ErrorID counts as a failure. Zero or below is
                                // treated as success.
                                if (result.ErrorID > 0)
                                {
                                    ErrorCount++;
                                    _log.Error($"Import Error - {result.ErrorID} : {result.ErrorMessage}");
                                    transaction.Errors.Add($"{result.ErrorID} : {result.ErrorMessage}");
                                    xmlSerializer.Serialize(failXmlWriter, transaction);
                                }
                                else
                                {
                                    // The response is mapped back only to read its Reference. The
                                    // Id comes from the input record, and the input record itself
                                    // is what gets written to the success file.
                                    var newTransaction = mapper.Map<Objects.QuaberiaSalesTransaction>(result.Transaction);
                                    newTransaction.Id = transaction.Id;
                                    OutCount++;
                                    RunTime.Truth.InsertRecord(transaction, newTransaction.Reference, newTransaction.Id, Parent.Id);
                                    xmlSerializer.Serialize(successXmlWriter, transaction);
                                }
                                // Progress counts successes only. With 3 of 4 records uploaded it
                                // reports 75, and failed records keep it below 100.
                                progress.Update((int)(OutCount / (float)InCount * 100));
                            }
                        }
                    }
                }
            }
            // Cancellation wins. Otherwise one success is enough for Success, and a run where
            // every record failed ends as Unknown.
            LastResult = progress.Cancelled ? ResultCode.Cancelled : OutCount > 0 ? ResultCode.Success : ResultCode.Unknown;
            return SuccessFile.ToTaskReturnFile();
        }

        protected void WriteStartList(XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement(elementName);
            xmlWriter.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
            xmlWriter.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
        }

        private void Initialise()
        {
            // Maps in both directions: record to service type for the request, and service
            // response back to record for the Reference.
            mapperConfig = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<Objects.QuaberiaSalesTransaction, SalesTransaction>();
                cfg.CreateMap<SalesTransaction, Objects.QuaberiaSalesTransaction>();
            });

            writerSettings = new XmlWriterSettings
            {
                Indent = true,
                Encoding = RunTime.DefaultEncoding,
                CloseOutput = true,
                CheckCharacters = false
            };

            mapper = mapperConfig.CreateMapper();
        }

        private bool IsDuplicate(Objects.QuaberiaSalesTransaction transaction)
        {
            // A record with a null or empty Id is never treated as a duplicate, so it is always
            // sent.
            return !string.IsNullOrEmpty(transaction.Id)
                && RunTime.Truth.RecordExistsWithExternalId(transaction, transaction.Id, Parent.Id);
        }

        private IEnumerable<Objects.QuaberiaSalesTransaction> PrevalidateRecords(List<Objects.QuaberiaSalesTransaction> transactions)
        {
            foreach (var transaction in transactions)
            {
                // Runs lazily during the foreach in RunCalviTroInternal, which is why
                // xmlSerializer and failXmlWriter must already exist.
                if (PreventReprocessing && IsDuplicate(transaction))
                {
                    var error = $"The {transaction.GetType().GetFriendlyName()} with Id '{transaction.Id}' has already been processed.";
                    ErrorCount++;
                    _log.Error(error);
                    transaction.Errors.Add(error);
                    xmlSerializer.Serialize(failXmlWriter, transaction);
                    continue;
                }
                yield return transaction;
            }
        }

        private SalesTransactionUpdateResponse ProcessTransaction(Objects.QuaberiaSalesTransaction transaction)
        {
            // A new ticket is requested for every record. GenerateTicket throws when the reply is
            // not a GUID, and that exception leaves the whole run.
            var ret = salesLedgerService.SalesTransactionGenericUpdate(new SalesTransactionUpdateRequest
            {
                Ticket = Connection.GenerateTicket(),
                Transaction = mapper.Map<SalesTransaction>(transaction)
            });
            return ret;
        }
    }
}
