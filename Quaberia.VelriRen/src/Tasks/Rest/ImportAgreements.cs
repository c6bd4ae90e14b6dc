/*
 * Imports agreements through the upsert base class and then upserts each of an agreement's
 * additions under the agreement just written. It also builds readable record descriptions for
 * messages, from the most specific available fields down to the base class's identifier.
 */
using System;
using Quaberia.VelriRen.Objects.Rest;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;

namespace Quaberia.VelriRen.Tasks.Rest
{
    [Task("Import Agreements", "Workflow")]
    [HelpLink("velriren/import-agreements.html")]
    public class ImportAgreements : BaseVelriRenRestUpsert<Agreement>
    {
        #region Constructors and Destructor

        public ImportAgreements()
        {
            Name = "Import Agreements";
        }

        #endregion

        #region Protected Functions

        protected override string GetFriendlyIdentifierFromRecord(Agreement record)
        {
            // The full description needs all three of type name, name and company name. If any one
            // is empty, the code falls through to the name-only form or the base identifier.
            if (!string.IsNullOrEmpty(record?.type?.name) && !string.IsNullOrEmpty(record.name))
            {
                if (!string.IsNullOrEmpty(record?.company?.name))
                {
                    return $"agreement with type '{record.type.name}' and name '{record.name}' for company with name '{record.company.name}'";
                }
            }

            if (!string.IsNullOrEmpty(record.name))
            {
                return $"agreement with name '{record.name}'";
            }

            return base.GetFriendlyIdentifierFromRecord(record);
        }

        /// <summary>
        /// The output record's id is stamped onto each child as its agreement id, so this runs
        /// after the parent has been written.
        /// </summary>
        protected override void ProcessRelatedRecords(Agreement inputRecord, Agreement outputRecord)
        {
            if (inputRecord.AgreementAdditions != null)
            {
                // A null or empty additions list leaves the output record's AgreementAdditions
                // untouched.
                if (inputRecord.AgreementAdditions.Count > 0)
                {
                    // Initialize the output AgreementAdditions property as well
                    outputRecord.AgreementAdditions = new System.Collections.Generic.List<AgreementAddition>();

                    foreach (var childRecord in inputRecord.AgreementAdditions)
                    {
                        try
                        {
                            // Set child record's parent ID to ID of input record
                            childRecord.agreementId = outputRecord.id;

                            // A match means the addition is updated; no match means it is
                            // inserted. Either result is appended to the output list.
                            if (BaseMatchRecord(childRecord))
                            {
                                // A corresponding record was found on the system, run an update
                                outputRecord.AgreementAdditions.Add(UpdateRecord(childRecord, outputRecord.id));
                            }
                            else
                            {
                                // No corresponding record was found on the system, run an import
                                outputRecord.AgreementAdditions.Add(InsertRecord(childRecord, outputRecord.id));
                            }
                        }
                        catch (ConnectionException)
                        {
                            // Connection failures are rethrown so the whole import stops. Any
                            // other failure is logged against the parent agreement, that addition
                            // is left out of the output list, and the loop moves on to the next
                            // one.
                            throw;
                        }
                        catch (Exception e)
                        {
                            Parent.Log.Error($"Failed to import agreement addition for {GetFriendlyIdentifierFromRecord(outputRecord)}", e);
                        }
                    }
                }
            }
        }

        protected override void Deinitialise()
        {
            base.Deinitialise();
        }

        #endregion
    }
}
