using System;
using Quaberia.Core.Attributes;
using System.ComponentModel;
using System.Collections.Generic;
using Quaberia.SAAS.Peoplevox.PVXService;
using System.Linq;
using Quaberia.SAAS.Peoplevox.Objects;
using Quaberia.SAAS.Peoplevox.Enums;

namespace Quaberia.SAAS.Peoplevox.Tasks
{
    /// <summary>
    /// This task imports an xml of item types into Peoplevox
    /// </summary>
    [Serializable]
    [Task("Import Item Types", "Workflow")]
    [HelpLink("peoplevox/import-item-types.html")]
    public class ImportItemTypes : PeoplevoxBaseImport<ItemType, ItemTypes>
    {
        /// <summary>
        /// Gets or sets a boolean of whether item groups should be automatically created as part of the import
        /// </summary>
        [Category("Item Type Settings")]
        [DisplayName("Auto Create Item Groups")]
        [Description("Optionally automatically create item groups as part of the import")]
        public bool AutoCreateItemGroups { get; set; }

        /// <summary>
        /// Gets or sets the match field, item type records will be matched on this
        /// </summary>
        [Category("Item Type Settings")]
        [DisplayName("Match Item Types On")]
        [Description("Match the item code value from your item to one of these fields")]
        public MatchItemTypesOnEnum MatchItemTypesOn { get; set; }

        /// <summary>
        /// Constructor for this task
        /// </summary>
        public ImportItemTypes() : base("item_types")
        {
            this.AutoCreateItemGroups = false;
            this.MatchItemTypesOn = MatchItemTypesOnEnum.ItemCode;
            this.Name = "Import Item Types";
        }

        /// <summary>
        /// Virtual function to retrieve the internal id from the record
        /// </summary>
        /// <param name="record"></param>
        /// <returns></returns>
        protected override string GetInternalId(ItemType record)
        {
            // The barcode is the record's identity in this task, not the item code, since the item
            // code may only be filled in during validation from a match.
            return record.Barcode;
        }

        /// <summary>
        /// Virtual function to return the help link for this task
        /// </summary>
        /// <returns></returns>
        protected override string HelpLink()
        {
            return "peoplevox/import-item-types.html";
        }

        /// <summary>
        /// Virtual function to create the records
        /// </summary>
        /// <param name="records"></param>
        /// <returns></returns>
        protected override IntegrationResponse Import(List<ItemType> records, string identifier)
        {
            if (this.AutoCreateItemGroups)
            {
                // Create the item type group from the item group name where no item type group has been provided
                foreach(var record in records)
                {
                    // Only fills in a group where none was supplied, so an explicit ItemTypeGroup
                    // always wins over the ItemGroup name.
                    if (record.ItemTypeGroup == null && !string.IsNullOrEmpty(record.ItemGroup))
                    {
                        record.ItemTypeGroup = new ItemTypeGroup() { Name = record.ItemGroup };
                    }
                }

                // Validate 
                var invalidGroups = records.Where(r => r.ItemTypeGroup != null && string.IsNullOrEmpty(r.ItemTypeGroup.Name));
                // Groups with a blank name are flagged but not dropped from the record; they are
                // left out of the group save below.
                foreach(var invalidGroup in invalidGroups)
                {
                    var msg = string.Format("'{0}' is a required field on {1}, please provide this in your data and try again.", "Name", "Item type groups");
                    invalidGroup.ItemTypeGroup.Errors.Add(msg);
                    this.Log.Warning(msg);
                }

                // Deduplicates by name keeping the first instance, so two records naming the same
                // group send one line; e.g. groups A, B, A give a two-line save.
                var groups = records.Where(r => r.ItemTypeGroup != null && !string.IsNullOrEmpty(r.ItemTypeGroup.Name)).Select(r => r.ItemTypeGroup).GroupBy(g => g.Name).Select(g => g.First()).ToList();

                if(groups.Count > 0)
                {
                    // Import them
                    SaveRequest.TemplateName = "Item type groups";
                    SaveRequest.CsvData = this._serializeHelper.DeserializeRecordsToCsv(groups);
                    IntegrationResponse resultSet = this.PeoplevoxConnection.Client.SaveData(this.PeoplevoxConnection.Credentials, SaveRequest, string.Concat(identifier, "_groups"));
                    // Statuses are read per line only when the count matches the lines sent;
                    // otherwise per-group results cannot be told apart.
                    if (resultSet.Statuses != null && resultSet.Statuses.Length == groups.Count)
                    {
                        for (int i = 0; i < groups.Count; i++)
                        {
                            ItemTypeGroup group = groups[i];

                            // Get the status from the matching line number
                            var status = resultSet.Statuses.FirstOrDefault(s => s.LineNo == i + 1);

                            if (status != null)
                            {
                                if (status.Status != IntegrationResponseStatuses.Success)
                                {
                                    Log.Warning("Quaberia received the following response from Peoplevox when trying to create item group " + group.Name + ": " + status.Details);
                                    // A failed group's error goes on every record sharing that
                                    // name, since they all share one created group.
                                    foreach (var record in records.Where(r => r.ItemTypeGroup != null && r.ItemTypeGroup.Name == group.Name))
                                    {
                                        record.ItemTypeGroup.Errors.Add(status.Details);
                                    }
                                }
                            }
                            else
                            {
                                Parent.Log.Debug("Quaberia did not receive a status from the Peoplevox API when creating the item group " + group.Name, Core.Objects.LogLevelEnum.Task);
                            }
                        }
                    }
                    else if (resultSet.ResponseId != 0)
                    {
                        foreach (var record in records)
                        {
                            if (record.ItemTypeGroup != null)
                            {
                                record.ItemTypeGroup.Errors.Add(resultSet.Detail);
                            }
                        }
                        Log.Warning("Quaberia received the following response from Peoplevox when trying to create item group " + String.Join(",", groups.Select(g => g.Name)) + ": " + resultSet.Detail);
                    }
                }
            }

            // Refresh item group
            foreach (var record in records)
            {
                // Runs even when auto create is off, so an item group name is taken from a
                // supplied ItemTypeGroup whenever ItemGroup is blank.
                if (record.ItemTypeGroup != null && string.IsNullOrEmpty(record.ItemGroup))
                {
                    record.ItemGroup = record.ItemTypeGroup.Name;
                }
            }
            // Import them
            SaveRequest.TemplateName = Template();
            SaveRequest.CsvData = this._serializeHelper.DeserializeRecordsToCsv(records);
            return this.PeoplevoxConnection.Client.SaveData(this.PeoplevoxConnection.Credentials, SaveRequest, identifier);
        }

        /// <summary>
        /// Virtual function to return the template for the task
        /// </summary>
        /// <returns></returns>
        protected override string Template()
        {
            return "Item types";
        }

        /// <summary>
        /// Function to determine if the record is valid, if it is set the itemcode from Peoplevox
        /// </summary>
        /// <param name="record"></param>
        /// <param name="errors"></param>
        /// <returns></returns>
        protected override bool Valid(ItemType record, out List<string> errors)
        {
            bool isValid = true;
            errors = new List<string>();

            // Check if the item type already exists by searching against the match on property. This returns the item code of item type to overwrite with
            string itemCode; 
            // With matching off no lookup is made and the record's own ItemCode is kept; a match
            // overwrites it so the save updates the existing item type.
            if (this.MatchItemTypesOn != MatchItemTypesOnEnum.Off && Helpers.PeoplevoxItemTypeHelper.ItemTypeExists(this.PeoplevoxConnection, Helpers.PeoplevoxItemTypeHelper.GetMatchItemTypesOnValue(record, this.MatchItemTypesOn), this.MatchItemTypesOn, out itemCode))
            {
                // The helper reports lookup failures through the out value rather than by
                // throwing, so this prefix separates an error text from a real item code.
                if (!itemCode.StartsWith("There was an error "))
                {
                    record.ItemCode = itemCode;
                }
                else
                {
                    // An error was returned from the api
                    errors.Add(itemCode);
                    isValid = false;
                }
            }

            // Checked after matching because a match may have filled in the item code.
            if (string.IsNullOrEmpty(record.ItemCode))
            {
                errors.Add(string.Format("'{0}' is a required field on {1}, please provide this in your data and try again.", "ItemCode", this.Template()));
                isValid = false;
            }

            if (string.IsNullOrEmpty(record.Barcode))
            {
                errors.Add(string.Format("'{0}' is a required field on {1}, please provide this in your data and try again.", "Barcode", this.Template()));
                isValid = false;
            }
            else
            {
                try
                {
                    var getRequest = new GetRequest();
                    getRequest.ItemsPerPage = 100;
                    getRequest.PageNo = 1;
                    // Only page one of up to 100 rows is read; one foreign item type with this
                    // barcode is enough to reject the record.
                    getRequest.SearchClause = new SearchClause("Barcode", false, OperatorEnum.AND, ComparisonEnum.Equals2, record.Barcode).Clause;
                    getRequest.TemplateName = this.Template();

                    // Check if there is an item type and its not this one
                    var response = this.PeoplevoxConnection.Client.GetData(this.PeoplevoxConnection.Credentials, getRequest);
                    if (response.ResponseId != 0)
                    {
                        // Return the error from peoplevox
                        errors.Add("Error from the Peoplevox API whilst checking if the item barcode already exists: " + response.Detail);
                        isValid = false;
                    }
                    else if (response.ResponseId == 0 && response.TotalCount > 0)
                    {
                        foreach(var itemType in _serializeHelper.Serialize<ItemType, ItemTypes>(response.Detail))
                        {
                            // A barcode already on the same item code is the item type being
                            // updated, not a duplicate.
                            if (!itemType.ItemCode.Equals(record.ItemCode))
                            {
                                // Return the error from peoplevox
                                errors.Add(string.Format("The barcode ({0}) you have provided for item '{1}' already exists on another item type in Peoplevox. In Peoplevox, it is not possible to have two item types with the same barcode. Please review your data and try again.", record.Barcode, record.ItemCode));
                                isValid = false;
                                break;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    errors.Add("Error from the Peoplevox API whilst checking if the item barcode already exists: " + ex.Message);
                    isValid = false;
                }
            }

            return isValid;
        }
    }
}
