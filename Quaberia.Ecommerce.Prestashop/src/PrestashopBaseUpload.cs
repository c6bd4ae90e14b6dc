/*
 * Sends each record from the input file to Prestashop one at a time and splits the results into a
 * success file and a fail file. Subclasses supply the factory and the record's reference, and may
 * supply a match field; Upload receives all three with each record. A failing record does not stop
 * the run: its error is attached to the record, logged and counted, and the loop moves on. The
 * uploaded records are kept in _successful once all three files are closed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;
using Quaberia.Core;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Log;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Prestashop.PrestashopApi;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Helpers;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects;
using Quaberia.Common.Serialization;

namespace Quaberia.Ecommerce.Prestashop
{
    public abstract class PrestashopBaseUpload<T> : PrestashopBase<T> where T : BaseObject, new()
    {
        protected List<T> _successful;
        
        [Category("File Settings")]
        [DisplayName("Fail File")]
        [Description("The file records that have failed to import will be written to.")]
        public QuaberiaObject FailFile { get; set; }
        [Category("File Settings")]
        [DisplayName("Input File")]
        [Description("The file you want to import.")]
        public QuaberiaObject InputFile { get; set; }
        [Category("File Settings")]
        [DisplayName("Success File")]
        [Description("The file successfully imported records will be written to.")]
        public QuaberiaObject SuccessFile { get; set; }
        
        public PrestashopBaseUpload(string file)
        {
            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"prestashop_import_{file}_fail.xml");
            InputFile = new QuaberiaObject(QuaberiaObjectType.PreviousValue);
            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"prestashop_import_{file}_success.xml");
        }

        /// <summary>
        /// An empty match field is the default for tasks that set none, such as order updates.
        /// </summary>
        protected virtual string MatchField() => string.Empty;

        protected abstract string Reference(T record);

        protected override void RunPrestashopInternal()
        {
            var success = new List<T>();
            var failed = new List<T>();

            using (var inStream = InputFile.OpenRead("Input File"))
            {
                using (var passOutStream = SuccessFile.OpenWrite("Success File"))
                {
                    using (var failOutStream = FailFile.OpenWrite("Fail File"))
                    {
                        var records = inStream.Deserialize<List<T>>();

                        float countF;
                        countF = InCount = records.Count;
                        var recordIndex = 0;

                        foreach (var record in records)
                        {
                            // Cancelling stops before the next record; records not yet reached go
                            // to neither file, while those already handled are still written.
                            if (_progress.Cancelled)
                            {
                                break;
                            }

                            try
                            {
                                // The success list holds the record returned by the factory, not
                                // the input record.
                                var uploadedRecord = RecordFactory.Upload(record, MatchField(), Reference(record));
                                success.Add(uploadedRecord);

                                OutCount++;
                            }
                            catch (PrestashopException pEx)
                            {
                                HandleException(record, pEx.GetType().Name, pEx.Message, failed, _log);
                            }
                            catch (Exception ex)
                            {
                                HandleException(record, ex.GetType().Name, ex.Message, failed, _log);
                            }
                            finally
                            {
                                // Reports the index before it is incremented and uses integer
                                // division: with 3 records the updates are 0, 33 and 66. An empty
                                // input never enters the loop, so a zero count is never used as a
                                // divisor.
                                _progress.Update(Convert.ToInt32((recordIndex++*100))/Convert.ToInt32(countF));
                            }
                        }

                        passOutStream.Serialize(success);
                        failOutStream.Serialize(failed);
                    }
                }
            }
            
            _successful = success;
        }

        private void HandleException(T record, string ex, string msg, List<T> failed, ILog log)
        {
            // The error is stored on the record itself, so each record in the fail file carries
            // its exception type name and message.
            record.errors.Add(new Error(ex, msg));
            failed.Add(record);
            
            log.Error(msg);
            
            ErrorCount++;
        }
    }
}
