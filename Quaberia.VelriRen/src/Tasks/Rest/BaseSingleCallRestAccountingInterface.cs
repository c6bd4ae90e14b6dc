/*
 * Sends one request for accounting data, optionally resolves the records it references, and
 * serialises the response into the output file. RunVelriRenInternal calls the subclass's
 * SendRequest, then builds a ReferenceHelper for the run and calls the ProcessRelatedRecords hook.
 * Overrides of that hook use the protected helper methods, which resolve references through the
 * shared helper. The helper exists only while that hook runs and is cleared whether the run
 * succeeds or fails.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Xml.Serialization;
using Quaberia.Common.Serialization;
using Quaberia.VelriRen.Helpers.REST;
using Quaberia.VelriRen.Objects.Rest;
using Quaberia.VelriRen.Objects.Rest.References;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.TypeConverters;

namespace Quaberia.VelriRen.Tasks.Rest
{
    [Serializable]
    public abstract class BaseSingleCallRestAccountingInterface<TResponse> : BaseVelriRenRestTask
    {
        protected abstract TResponse SendRequest();

        [Category("Export Settings")]
        [DisplayName("Output File")]
        [Description("The file to save the exported records to.")]
        public QuaberiaObject OutputFile { get; set; }

        [Category("Export Settings")]
        [DisplayName("References To Fetch")]
        [Description("Enter the names of reference fields to fetch the related records.")]
        [Editor("System.Windows.Forms.Design.StringCollectionEditor,System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor))]
        [TypeConverter(typeof(ListConverter<string>))]
        public List<string> ReferencesToFetch { get; set; }

        private int _referencesToFetchPageSize;
        [Category("Export Settings")]
        [DisplayName("References To Fetch Page Size")]
        [Description("The number of References to fetch per page (max 1000). Increasing this will reduce the number of requests to the VelriRen API.")]
        public int ReferencesToFetchPageSize
        {
            get => _referencesToFetchPageSize;
            set
            {
                // Out-of-range values are clamped rather than rejected: 0 becomes 1 and 5000
                // becomes 1000.
                if (value < 1)
                {
                    value = 1;
                }

                if (value > 1000)
                {
                    value = 1000;
                }

                _referencesToFetchPageSize = value;
            }
        }

        public BaseSingleCallRestAccountingInterface(string typeName)
        {
            // The default file name embeds typeName, so "invoices" gives
            // velriren_accounting_interface_invoices.xml.
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"velriren_accounting_interface_{typeName}.xml");
            ReferencesToFetch = new List<string>();
            // This goes through the property so the clamp applies; 100 lies inside 1–1000 and is
            // kept.
            ReferencesToFetchPageSize = 100;
        }

        protected override QuaberiaObject RunVelriRenInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            var result = new QuaberiaObject(QuaberiaObjectType.FileValue);

            using (var stream = OutputFile.OpenWrite("Output File"))
            {
                try
                {
                    var output = SendRequest();

                    // The helper is created only after SendRequest returns, so SendRequest
                    // overrides cannot use the reference helpers. The page size is read at this
                    // point for the whole run.
                    _referenceHelper = new ReferenceHelper(Client, ReferencesToFetchPageSize);

                    ProcessRelatedRecords(output);

                    // serialize the records to file;
                    SerializeStreamHelper.Serialize(stream, output);

                    LastResult = ResultCode.Success;
                }
                catch (Exception ex)
                {
                    // Failures are logged and recorded in LastResult but not rethrown, so the
                    // caller still receives the output file object.
                    log.Error(ex);
                    LastResult = ResultCode.Fail;
                }
                finally
                {
                    // Cleared after every run, success or failure, so a helper from one run is
                    // never reused by the next.
                    _referenceHelper = null;
                }

                result.Value = OutputFile;
            }
            return result;
        }

        /// <summary>
        /// This hook is called once per run, between the request and serialisation, and the default
        /// resolves nothing. Overrides should call the protected helpers below, which only have a
        /// helper to work with while this hook runs.
        /// </summary>
        protected virtual void ProcessRelatedRecords(TResponse response)
        {

        }

        protected void ProcessRelatedRecords<TRecord, TReference, TResult>(IEnumerable<TRecord> records, string fieldName, Func<TRecord, TReference> selector)
            where TReference : BaseFetchableReference<TResult>
            where TResult : BaseVelriRenRestObject, new()
        {
            // Forwards the configured ReferencesToFetch names and this run's helper to the
            // five-argument overload, so overrides supply only the records, field name and
            // selector.
            ProcessRelatedRecords(records, fieldName, selector, ReferencesToFetch, _referenceHelper);
        }

        private ReferenceHelper _referenceHelper;

        protected void ProcessChildRecords<TRecord, TReference, TResult>(IEnumerable<TRecord> records, string fieldName, Func<TRecord, TReference> referenceSelector, Func<TRecord, int?> parentIdSelector)
            where TReference : BaseFetchableReference<TResult>
            where TResult : BaseVelriRenRestObject, new()
        {
            // Same as above but for child records; parentIdSelector ties each record to its parent
            // id.
            ProcessChildRecords(records, fieldName, referenceSelector, parentIdSelector, ReferencesToFetch, _referenceHelper);
        }
    }
}
