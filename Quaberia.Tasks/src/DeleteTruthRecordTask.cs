/*
 * Plugs a store-record delete into the shared record-match task. The base RunInternal checks that
 * MatchFields is not empty, queries the records matching every criterion, and calls TruthOperation
 * once per record with that record's Id as text. The "delete" name given to the base constructor
 * is the verb in the base's log messages.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Editors;
using Quaberia.Core.Objects;
using Quaberia.Core.TypeConverters;

namespace Quaberia.Tasks
{
    /// <summary>
    /// Deletes every store record matching all MatchFields.
    /// </summary>
    [Serializable]
    [Task("Delete Truth Record", "Workflow")]
    [HelpLink("quaberia-core/delete-truth-record.html")]
    public class DeleteTruthRecordTask: BaseTruthRecordMatchTask
    {
        /// <summary>
        /// Overridden only to attach the editor and converter attributes for the designer.
        /// </summary>
        [Category("Truth Record Settings")]
        [DisplayName("Match Truth Records on")]
        [Description("The truth record criteria to apply when identifying Truth Record(s). Only records matching all criteria will be processed")]
        [Editor(typeof(CustomCollectionEditor),typeof(UITypeEditor))]
        [TypeConverter(typeof(TruthNameValueMatchCollectionTypeConverter))]
        public override List<TruthNameValueMatch> MatchFields 
        {
            get { return base.MatchFields; }
            set { base.MatchFields = value; }
        }

        /// <summary>
        /// "delete" becomes the base's operation name, so errors read "An error occurred while
        /// attempting to delete Truth record with Id ...".
        /// </summary>
        public DeleteTruthRecordTask()
            : base("delete")
        {
            this.Name = "Delete Truth Record";
        }

        protected override bool TruthOperation(string truthRecordId)
        {
            // Only the id is given; every other lookup argument and purge are null. The base loop
            // ignores the returned bool and logs success unless the call throws.
            return RunTime.Truth.DeleteTruthRecord(
                id: truthRecordId, internalId: null, externalId: null, typeName: null, compositeKey: null, purge: null
            );
        }
    }
}
