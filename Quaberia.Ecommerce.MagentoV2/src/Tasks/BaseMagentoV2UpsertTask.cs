/*
 * Adds a create path to the upload task for records the base finds missing. The record is
 * pre-validated, then the shared request is pointed at the type's create resource with a POST, and
 * the creation is logged. Subclasses supply that resource and may block creation by overriding the
 * validation hook.
 */
using System.ComponentModel;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.MagentoV2.ApiClient;
using Quaberia.Ecommerce.MagentoV2.Interfaces;
using Quaberia.Ecommerce.MagentoV2.Objects;

namespace Quaberia.Ecommerce.MagentoV2.Tasks
{
    public abstract class BaseMagentoV2UpsertTask<T> : BaseMagentoV2UploadTask<T>
    where T : BaseMagentoObject, IUniqueIdObject, new()
    {
        [Category("Import Settings")]
        [DisplayName("Prevent Reprocessing")]
        [Description("Prevent the same record being processed more than once.")]
        public bool PreventReprocessing { get; set; }

        public BaseMagentoV2UpsertTask(string defaultSuccessFile, string defaultFailFile) : base(defaultSuccessFile, defaultFailFile)
        {
        }

        protected override bool? RecordDoesNotExist(T record, MagentoRestRequest request)
        {
            // A rejected record returns false before the request is touched, so no create call is
            // prepared for it.
            if (!PreValidateCreateRecord(record))
            {
                return false;
            }

            request.Resource = GetCreateResource(record);
            request.Method = RestSharp.Method.Post;

            this.Parent.Log.Debug(
                $"Creating new {RecordTypeName}",
                LogLevelEnum.Task);

            return true;
        }

        protected virtual bool PreValidateCreateRecord(T record)
        {
            return true;
        }

        protected abstract string GetCreateResource(T record);
    }
}
