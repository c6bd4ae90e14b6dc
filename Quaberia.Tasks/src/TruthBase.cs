namespace Quaberia.Tasks
{
    using System;
    using Quaberia.Core;
    using ZO = Quaberia.Core.Objects.QuaberiaObject;

    /// <summary>
    /// Base of the tasks that select truth records by the workflow, record type and collection
    /// they were stored under.
    /// </summary>
    [Serializable]
    public abstract class TruthBase : Task
    {
        protected TruthBase()
        {
            RecordType = new ZO(Core.Objects.QuaberiaObjectType.StaticValue);
            Collection = new ZO(Core.Objects.QuaberiaObjectType.StaticValue);
        }

        [System.ComponentModel.Category("Truth Settings")]
        [System.ComponentModel.DisplayName("Record Type")]
        [System.ComponentModel.Description("The type of the records, e.g. the full name of the class they were stored from. Leave empty for every type.")]
        public ZO RecordType { get; set; }

        [System.ComponentModel.Category("Truth Settings")]
        [System.ComponentModel.DisplayName("Collection")]
        [System.ComponentModel.Description("The collection the records were stored in. Leave empty for every collection.")]
        public ZO Collection { get; set; }

        /// <summary>
        /// The record type setting as text.
        /// </summary>
        protected string GetRecordType()
        {
            return RecordType;
        }

        /// <summary>
        /// The Id of the workflow running the task, which records are stored under as their profile.
        /// </summary>
        protected string GetWorkflowId()
        {
            return Parent?.Id;
        }
    }
}
