/*
 * Static helpers that connect the caller's objects (custom fields, reporting categories, analysis
 * codes, items) to the accounting object store. Custom fields named "Table.Field" are routed
 * through reflection: a table name is resolved to its PersistentObject type, then to the foreign
 * key column pointing back at the parent table, and the related record is found or created before
 * the field is written. Both reflection results are kept in two lazily created static dictionaries
 * shared by every caller. Nominal, bank, country, tax and document lookups mostly add Filter
 * objects to a query, call Find and take First. Analysis-code helpers match incoming names to the
 * entity's slot mappings and may create missing values.
 */
namespace WeltaFen.Sage200V10.Helpers
{
    using Sage.Accounting;
    using Sage.Accounting.Common;
    using Sage.Accounting.CashBook;
    using Sage.Accounting.Common.Extensions;
    using Sage.Accounting.NominalLedger;
    using Sage.Accounting.PersistentObjects;
    using Sage.Accounting.SystemManager;
    using Sage.Accounting.TaxModule;
    using Sage.Common.Data;
    using Sage.Common.DataAccess;
    using Sage.ObjectStore;
    using Sage.ObjectStore.Builder;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using Field = Sage.ObjectStore.Field;
    using ZCO = WeltaFen.Objects;
    using ZCX = Quaberia.Core.Exceptions;

    public static class GeneralHelper
    {
        #region Decimal Helpers

        /// <summary>
        /// BinaryWriter writes a decimal as a fixed 16-byte little-endian block (four 32-bit
        /// parts), so the array returned here is always 16 bytes long and can be read back by
        /// BytesToDecimal.
        /// </summary>
        public static byte[] DecimalToBytes(decimal dec)
        {
            byte[] bytes;

            using (var array = new MemoryStream())
            {
                using (var writer = new BinaryWriter(array))
                {
                    writer.Write(dec);
                    // The array is taken inside the writer's using block; the writer buffers
                    // nothing for MemoryStream writes, so ToArray already holds all 16 bytes.
                    bytes = array.ToArray();
                }
            }

            return bytes;
        }

        /// <summary>
        /// Accepts two encodings: a single byte is treated as one character and parsed as text, so
        /// new byte[] { (byte)'7' } gives 7m; anything longer is read as the 16-byte BinaryWriter
        /// form, and ReadDecimal throws if fewer than 16 bytes are present.
        /// </summary>
        public static decimal BytesToDecimal(byte[] src)
        {
            decimal result;

            if (src.Length == 1)
            {
                char c = (char)src[0x00];
                // decimal.Parse throws a FormatException when the single byte is not a digit
                // character.
                result = decimal.Parse(c.ToString());
            }
            else
            {
                using (var stream = new MemoryStream(src))
                {
                    using (var reader = new BinaryReader(stream))
                    {
                        result = reader.ReadDecimal();
                    }
                }
            }

            return result;
        }

        #endregion

        #region Persistent Objects / Relationships

        /// <summary>
        /// Gets the PersistentObject type corresponding to a persistent database table
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public static Type GetPersistentObjectTypeForTable(string tableName)
        {
            // A null or empty table name skips the cache and returns null without scanning.
            if (!string.IsNullOrEmpty(tableName))
            {
                #region List / cache

                // Keys are lower-cased so lookups for "SLCustomerAccounts" and
                // "slcustomeraccounts" share one cache entry.
                tableName = tableName.ToLower();

                if (_persistentObjectTypeForTables == null)
                {
                    _persistentObjectTypeForTables = new Dictionary<string, Type>();
                }

                // A cached null is also returned here, so a table that was not found once is never
                // searched for again in this process.
                if (_persistentObjectTypeForTables.ContainsKey(tableName))
                {
                    return _persistentObjectTypeForTables[tableName];
                }

                #endregion

                // The search starts from every assembly already loaded and then adds every DLL
                // that sits in the same folders, so types from assemblies not yet loaded can still
                // be found.
                var assemblies = new List<Assembly>(AppDomain.CurrentDomain.GetAssemblies());

                List<string> searchedAssemblies = new List<string>();

                // Dynamic assemblies have no Location; for others, any failure to get a folder
                // yields an empty string, which the following Where drops, and Distinct keeps each
                // folder to one scan.
                var folders = assemblies.Where(t => t.IsDynamic == false).Select(t =>
                                                                                  {
                                                                                      try
                                                                                      {
                                                                                          return Path.GetDirectoryName(t.Location);
                                                                                      }
                                                                                      catch
                                                                                      {
                                                                                          return string.Empty;
                                                                                      }
                                                                                  }).Where(t=> !string.IsNullOrEmpty(t)).Distinct().ToList();

                foreach (var folder in folders)
                {
                    foreach (var file in Directory.GetFiles(folder, "*.dll"))
                    {
                        try
                        {
                            // LoadFile can return an assembly that is already in the list, so the
                            // same assembly may appear twice; the FullName check in the next query
                            // skips the repeat.
                            Assembly a = Assembly.LoadFile(file);

                            assemblies.Add(a);

                        }

                        catch //Ignore all errors
                        {
                        }
                    }
                }

                // SelectMany and FirstOrDefault are lazy, so assemblies are inspected one by one
                // and the scan stops at the first matching type.
                var persistentObjectType = assemblies.SelectMany(a =>
                                                       {
                                                           if (!a.IsDynamic && !searchedAssemblies.Contains(a.FullName))
                                                           {
                                                               searchedAssemblies.Add(a.FullName);

                                                               // Only assemblies that reference the object store
                                                               // library can declare PersistentObject types, so the
                                                               // others are skipped before their exported types are
                                                               // loaded.
                                                               if (a.GetReferencedAssemblies().Any(t => t.Name == "Sage.ObjectStore"))
                                                               {
                                                                   try
                                                                   {
                                                                       // GetExportedTypes can throw when a dependency
                                                                       // cannot be loaded; that assembly then contributes
                                                                       // no types.
                                                                       return a.GetExportedTypes().Where(t => typeof(PersistentObject).IsAssignableFrom(t));
                                                                   }
                                                                   catch //Ignore all errors
                                                                   {
                                                                   }
                                                               }
                                                           }

                                                           return new Type[0];
                                                       })
                                   .FirstOrDefault(t =>
                                                       {
                                                           var attributes =
                                                               t.GetCustomAttributes(typeof(PersistentObjectAttribute), false);

                                                           // Only the first PersistentObjectAttribute is
                                                           // inspected, and its TableName is compared without
                                                           // regard to case.
                                                           return attributes != null && attributes.Length != 0 && ((PersistentObjectAttribute)attributes[0]).TableName
                                                                .Equals(tableName, StringComparison.CurrentCultureIgnoreCase);
                                                       });

                // The result, null included, is cached under the lower-cased name.
                _persistentObjectTypeForTables.Add(tableName, persistentObjectType);

                return persistentObjectType;
            }

            return null;
        }

        /// <summary>
        /// Gets the SQLBuilder_FKField equivalent for a PersistentObject type and parent table.
        /// </summary>
        /// <param name="persistentObjectType"></param>
        /// <param name="parentTableName"></param>
        /// <returns></returns>
        public static string GetChildColumnNameFromRelationship(Type persistentObjectType, string parentTableName)
        {
            // Returns null without touching the cache when either argument is missing.
            if (persistentObjectType != null && !string.IsNullOrEmpty(parentTableName))
            {
                parentTableName = parentTableName.ToLower();

                // The cache key pairs the type with the lower-cased parent table, so one type can
                // have different foreign key columns for different parents.
                var key = new Tuple<Type, string>(persistentObjectType, parentTableName);

                if (_foreignKeyFieldToParentTables == null)
                {
                    _foreignKeyFieldToParentTables = new Dictionary<Tuple<Type, string>, string>();
                }

                if (_foreignKeyFieldToParentTables.ContainsKey(key))
                {
                    return _foreignKeyFieldToParentTables[key];
                }

                var attributes = persistentObjectType
                    .GetCustomAttributes(typeof(ParentRelationshipAttribute), false);

                if (attributes != null)
                {
                    // Of the ParentRelationshipAttribute entries on the type, the first whose
                    // ParentTable matches without regard to case supplies ChildKey, the column in
                    // the child table that holds the parent's id.
                    var relationship = attributes.FirstOrDefault(
                        t =>
                        ((ParentRelationshipAttribute)t).ParentTable.Equals(
                            parentTableName,
                            StringComparison.CurrentCultureIgnoreCase)) as ParentRelationshipAttribute;

                    if (relationship != null)
                    {
                        _foreignKeyFieldToParentTables.Add(key, relationship.ChildKey);
                        return relationship.ChildKey;
                    }
                }

                // A missing relationship is cached as null so the attributes are not read again
                // for this pair.
                _foreignKeyFieldToParentTables.Add(key, null);
            }

            return null;
        }

        /// <summary>
        /// Sets a field on the PersistentObject pointed to by a relationship from another PersistentObject.
        /// </summary>
        public static bool SetFieldOnRelatedPersistentObject(string parentObjectTableName, object parentObjectId, string relatedObjectTableName, string fieldName, object fieldValue, out string message)
        {
            message = null;

            try
            {
                var persistentObjectType = GetPersistentObjectTypeForTable(relatedObjectTableName);

                if (persistentObjectType != null)
                {
                    // The collection type is built at run time because the related
                    // PersistentObject type is only known from the table name.
                    var collectionType = typeof(GenericPersistentObjectCollection<>).MakeGenericType(persistentObjectType);
                    var collection = (PersistentObjectCollection)Activator.CreateInstance(collectionType);

                    var relationshipField = GetChildColumnNameFromRelationship(persistentObjectType, parentObjectTableName);

                    if (relationshipField != null)
                    {
                        // Filters the related table on its foreign key column equal to the
                        // parent's id, so the query finds the rows linked to this parent.
                        collection.Query.Filters.Add(new Filter(relationshipField, parentObjectId));

                        collection = collection.Query.Find();

                        // When no linked row exists yet, a new one is added and its foreign key
                        // set to the parent's id, which lets the count check below treat it as the
                        // single related record.
                        if (collection.Count == 0)
                        {
                            var newObject = (PersistentObject)collection.AddNew();

                            // The key field is found by database column name, compared without
                            // regard to case, because ChildKey names a column rather than a
                            // property.
                            var keyField = newObject.Fields.FirstOrDefault(t => ((Sage.ObjectStore.Builder.Field)t).ActualColumnName.Equals(relationshipField, StringComparison.CurrentCultureIgnoreCase));
                            
                            if (keyField != null)
                            {
                                keyField.Value = parentObjectId;
                            }
                        }

                        // Only an exact single row is written; a null fieldValue leaves the field
                        // unchanged but Update still runs.
                        if (collection.Count == 1)
                        {
                            collection.First.Fields.SetFieldIfValueNotNull(fieldName, fieldValue);

                            collection.First.Update();

                            return true;
                        }
                        else
                        {
                            // Any count other than one reaches this branch, so the message is
                            // worded for the case of several linked rows.
                            message = $"More than one record was found in the {relatedObjectTableName} with {relationshipField} value of {parentObjectId}. This suggests that this is a one-to-many relationship which is not supported.";
                            return false;
                        }
                    }
                    else
                    {
                        message =
                       $"Failed to find the Foreign Key column from {relatedObjectTableName} to {parentObjectTableName}.";
                        return false;
                    }
                }
                else
                {
                    message =
                        $"Failed to find the PersistentObject for the table with name {relatedObjectTableName}. Check that the table name is correct. If this is a field provided by an addon, ensure that the addon is installed and available from this computer.";
                    return false;
                }
            }
            catch (Exception ex)
            {
                message =
                    $"An error occurred while attempting to identify/set the field {fieldName} on {relatedObjectTableName}: {ex.Message}";

                return false;
            }
        }

        /// <summary>
        /// Sets CustomFields on a persistent object based on any custom field names including a period followed by a table name.
        /// </summary>
        /// <param name="persistentObject"></param>
        /// <param name="customFields"></param>
        public static void SetFields(this IPersistentObject persistentObject, ZCO.CustomFieldCollection customFields, Quaberia.Core.Interfaces.ILog log)
        {
            // The parent's table name and primary key value are captured here and passed for each
            // related field, so the parent must already have its key value when this is called.
            Fields fields = persistentObject.Fields;
            Field keyField = persistentObject.PrimaryKey;
            string tableName = persistentObject.MetaData.TableName;
            bool enableCustomFieldExtensions = false;

            #region Custom Field Extension Feature Flag Handling

            // The flag is set to true unconditionally, so the related-object branch below always
            // runs.
            enableCustomFieldExtensions = true;

            #endregion

            foreach (ZCO.CustomField customField in customFields)
            {
                if (!string.IsNullOrEmpty(customField.Name))
                {
                    #region Custom Field is Related Field on External Object
                    if (enableCustomFieldExtensions)
                    {
                        // Only names with exactly one period, such as "Table.Field", go to a
                        // related object; a name with no period or with two or more is looked up
                        // on this object's own fields using the whole name.
                        string[] splitFieldName = customField.Name.Split('.');

                        if (splitFieldName.Length == 2)
                        {
                            string relatedObjectTableName = splitFieldName[0];
                            string relatedObjectFieldName = splitFieldName[1];
                            string message;

                            // Related records are saved one by one inside
                            // SetFieldOnRelatedPersistentObject; failures replace any errors
                            // already on the custom field, are logged, and do not stop the loop.
                            if (!SetFieldOnRelatedPersistentObject(tableName, keyField.Value, relatedObjectTableName, relatedObjectFieldName, customField.Value, out message))
                            {
                                customField.Errors = new ZCO.ErrorCollection { new ZCO.Error { Description = message } };
                                
                                log.Warning(message);
                            }

                            // Skips the direct field assignment, so a dotted name is never also
                            // tried as a field on this object.
                            continue;
                        }
                    }
                    #endregion

                    fields.SetField(customField, log);
                }
            }

            // Saves this object once, after all direct fields have been set; related records have
            // already been saved above.
            persistentObject.Update();
        }

        /// <summary>
        /// Gets a field from a collection of fields based on its TableName.FieldName, or simply the field name.
        /// </summary>
        /// <param name="fields"></param>
        /// <param name="customFieldName"></param>
        /// <returns></returns>
        public static Field GetField(this Fields fields, string customFieldName)
        {
            // Returns null for a null collection or empty name.
            if (fields != null && !string.IsNullOrEmpty(customFieldName))
            {
                IEnumerable<Field> source = fields;

                // A field matches when either its Name or its ActualColumnName equals the given
                // text exactly, case included; the first match wins.
                return source.FirstOrDefault(field => ((Sage.ObjectStore.Builder.Field)field).Name.Equals(customFieldName) || ((Sage.ObjectStore.Builder.Field)field).ActualColumnName.Equals(customFieldName));
            }

            return null;
        }

        /// <summary>
        /// Sets a field in a collection of fields, based on its TableName.FieldName, or simply the field name.
        /// </summary>
        /// <param name="fields"></param>
        /// <param name="customField"></param>
        /// <param name="log"></param>
        public static void SetField(this Fields fields, ZCO.CustomField customField, Quaberia.Core.Interfaces.ILog log)
        {
            // Reports every problem through customField.Errors and the log instead of throwing, so
            // callers can keep processing other fields.
            Field persistentObjectField = fields.GetField(customField.Name);

            if (persistentObjectField != null)
            {
                // A field is written only when it allows overwriting always and is not read-only;
                // any other field is reported as not settable.
                if (((Sage.ObjectStore.Builder.Field)persistentObjectField).AllowOverwrite == AllowOverwriteType.Always &&
                    !((Sage.ObjectStore.Builder.Field)persistentObjectField).IsReadOnly)
                {
                    try
                    {
                        // The field's setter can reject the value, for example on a type mismatch;
                        // the exception is recorded on the custom field along with a generic
                        // error.
                        persistentObjectField.Value = customField.Value;
                    }
                    catch (Exception ex)
                    {
                        customField.Errors =  new ZCO.ErrorCollection { new ZCO.Error { Description = "Error setting field value." }, new ZCO.Error { Description = ex.Message } };
                        log.Warning(string.Format("Error setting field value: {0}", customField.Name));
                        log.Warning(ex.Message);
                    }
                }
                else
                {
                    customField.Errors = new ZCO.ErrorCollection { new ZCO.Error { Description = "Unable to set field value." } };
                    log.Warning(string.Format("Unable to set field value: {0}", customField.Name));
                }
            }
            else
            {
                customField.Errors = new ZCO.ErrorCollection { new ZCO.Error { Description = "Invalid field." } };
                log.Warning(string.Format("Invalid field: {0}", customField.Name));
            }
        }

        /// <summary>
        /// Sets a field's value if the value is not null.
        /// </summary>
        /// <param name="fields"></param>
        /// <param name="fieldName"></param>
        /// <param name="value"></param>
        public static void SetFieldIfValueNotNull(this Fields fields, string fieldName, object value)
        {
            if (value != null)
            {
                // GetField checks existence by name or column name, but the lines below read the
                // field through the Fields indexer with the same name.
                Field field = fields.GetField(fieldName);

                if (field != null)
                {
                    if (((Sage.ObjectStore.Builder.Field)fields[fieldName]).AllowOverwrite == AllowOverwriteType.Always &&
                        !((Sage.ObjectStore.Builder.Field)fields[fieldName]).IsReadOnly)
                    {
                        try
                        {
                            fields[fieldName].Value = value;
                        }
                        catch (Exception ex)
                        {
                            // The original exception is kept as the inner exception.
                            throw new Exception(string.Format("Failed to set the value of field {0} to {1}.", fieldName, value.ToString()), ex);
                        }
                    }
                    else
                    {
                        throw new Exception(string.Format("Unable to set the value for field {0}, it is not writable.", fieldName));
                    }
                }
                else
                {
                    throw new Exception(string.Format("The field {0} does not exist.", fieldName));
                }
            }
        }

        #endregion

        #region ValueSetting

        /// <summary>
        /// Sets a value if the value parameter is not null.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="setValue"></param>
        /// <param name="value"></param>
        public static void SetValueIfNotNull<T>(Action<T> setValue, T? value) where T : struct
        {
            if (value.HasValue)
            {
                setValue(value.Value);
            }
        }

        /// <summary>
        /// Sets a value if the value parameter is not null.
        /// </summary>
        /// <param name="setValue"></param>
        /// <param name="value"></param>
        public static void SetStringValueIfNotNull(Action<string> setValue, string value)
        {
            // Only null is skipped; an empty string is still written.
            if (value != null)
            {
                setValue(value);
            }
        }

        /// <summary>
        /// Sets a value if the value parameter is not null and is not the same as the existing value.
        /// </summary>
        /// <param name="setValue"></param>
        /// <param name="value"></param>
        public static void SetStringValueIfNotNullAndDifferent(Func<string> getValue, Action<string> setValue, string value)
        {
            // getValue is called only when value is not null; the comparison is ordinal and
            // case-sensitive, so "abc" replaces "ABC".
            if (value != null && value != getValue())
            {
                setValue(value);
            }
        }

        #endregion

        #region Nominals

        /// <summary>
        /// Each of the three parts is resolved separately: the input category's value wins, and
        /// only when it is missing is the trader or stock value used. An empty input code counts as
        /// missing, but an empty input cost centre or department is kept because only null falls
        /// through.
        /// </summary>
        public static NominalCode GetNominalCode(ZCO.ReportingCategory traderReportingCategory, ZCO.ReportingCategory stockReportingCategory, ZCO.ReportingCategory inputReportingCategory, bool useStockNominal = false, bool useTraderCcDept = true)
        {
            NominalCode nominalCode = null;
            string accountNumber = null;
            string costCentre = null;
            string department = null;
            bool errorCondition = false;

            if (inputReportingCategory != null)
            {
                accountNumber = !string.IsNullOrEmpty(inputReportingCategory.Code) ? inputReportingCategory.Code : null;
                costCentre = inputReportingCategory.CostCentre ?? null;
                department = inputReportingCategory.Department ?? null;
            }

            if (accountNumber == null)
            {
                // Example: no input, trader code "4000", stock code "5000", useStockNominal false
                // gives "4000"; with useStockNominal true it gives "5000".
                accountNumber = GetNominalComponent(traderReportingCategory?.Code, stockReportingCategory?.Code, useStockNominal);
            }
            else
            {
                // errorCondition records that at least one part came from the input category,
                // which decides below whether a failed lookup throws.
                errorCondition = true;
            }

            if (costCentre == null)
            {
                // useTraderCcDept is inverted because GetNominalComponent's flag asks whether to
                // prefer stock; with the default true the trader's cost centre wins when both are
                // set.
                costCentre = GetNominalComponent(traderReportingCategory?.CostCentre, stockReportingCategory?.CostCentre, !useTraderCcDept);
            }
            else
            {
                errorCondition = true;
            }

            if (department == null)
            {
                department = GetNominalComponent(traderReportingCategory?.Department, stockReportingCategory?.Department, !useTraderCcDept);
            }
            else
            {
                errorCondition = true;
            }

            // Example: trader "4000"/"CC1"/null and stock "5000"/null/"D2" with default flags
            // resolve to 4000/CC1/D2, since each missing trader part falls back to stock.
            nominalCode = GetNominalCode(accountNumber, costCentre, department);

            // A lookup that finds nothing throws only when the account is non-empty and some part
            // was supplied by the input; otherwise the caller simply receives null.
            if (!string.IsNullOrEmpty(accountNumber) && errorCondition && nominalCode == null)
            {
                throw new ZCX.QuaberiaException(string.Format("The nominal specification {0}/{1}/{2} is not valid", accountNumber, costCentre, department));
            }

            return nominalCode;
        }

        /// <summary>
        /// When exactly one source has a value it is used regardless of useStock; useStock only
        /// decides between two non-null values, and two nulls give null.
        /// </summary>
        private static string GetNominalComponent(string traderNominalComponent, string stockNominalComponent, bool useStock)
        {
            if (traderNominalComponent == null)
            {
                return stockNominalComponent;
            }
            else if (stockNominalComponent == null)
            {
                return traderNominalComponent;
            }
            else
            {
                return useStock ? stockNominalComponent : traderNominalComponent;
            }
        }

        /// <summary>
        /// Null cost centre or department are searched as empty strings, so a null part matches a
        /// nominal with no split on that part; returns null when nothing matches.
        /// </summary>
        public static NominalCode GetNominalCode(string nominalCode, string costCentre, string department)
        {
            NominalCode returnValue = null;
            NominalCodes nominalCodes = NominalCodesFactory.Factory.CreateNew();
            Sage.ObjectStore.Query filter = new Sage.ObjectStore.Query();

            // Default nominal split used
            filter.Filters.Add(new Filter("Reference", nominalCode));
            filter.Filters.Add(new Filter("CostCentreCode", costCentre ?? string.Empty));
            filter.Filters.Add(new Filter("DepartmentCode", department ?? string.Empty));
            // Find is called on the collection with a separate query object, and only the first
            // row is used if several match.
            nominalCodes.Find(filter);

            if (nominalCodes.First != null)
            {
                returnValue = nominalCodes.First;
            }

            nominalCodes = null;
            filter = null;
            return returnValue;
        }

        /* *************************************************************************
         * The following are helper methods to handle nominal analysis
         * ----
         * These methods use the input from the UI layer concerning the passed
         * nominals and the stock nominal to determine the nominal analysis of the
         * transaction. 
         * *************************************************************************/
        /// <summary>
        /// Get Nominal Specification for a Sales Order Line, based on the options outlined in SalesLedger settings.
        /// </summary>
        /// <param name="mmsApp"></param>
        /// <param name="traderNominal"></param>
        /// <param name="stockNominal"></param>
        /// <param name="item"></param>
        /// <param name="useStockNominal"></param>
        /// <param name="useTraderCCDept"></param>
        /// <param name="accountNumber"></param>
        /// <param name="costCentre"></param>
        /// <param name="department"></param>
        public static void GetNominalSpecification(Sage.Accounting.Application mmsApp, NominalSpecification traderNominal, NominalSpecification stockNominal, ZCO.Item item, bool useStockNominal, bool useTraderCCDept,
            out string accountNumber, out string costCentre, out string department)
        {
            // Account comes from the stock or trader nominal as chosen by useStockNominal, while
            // cost centre and department follow useTraderCCDept; a missing specification yields an
            // empty string for its parts.
            accountNumber = useStockNominal ? (stockNominal != null ? stockNominal.Reference : string.Empty) : (traderNominal != null ? traderNominal.Reference : string.Empty);
            costCentre = useTraderCCDept ? (traderNominal != null ? traderNominal.CostCentre : string.Empty) : (stockNominal != null ? stockNominal.CostCentre : string.Empty);
            department = useTraderCCDept ? (traderNominal != null ? traderNominal.Department : string.Empty) : (stockNominal != null ? stockNominal.Department : string.Empty);

            // An item with its own nominal code replaces all three parts, so the item's cost
            // centre and department never mix with the trader's or stock's; item must not be null.
            if (!string.IsNullOrEmpty(item.NominalCode))
            {
                accountNumber = item.NominalCode;
                costCentre = item.CostCentre ?? string.Empty;
                department = item.Department ?? string.Empty;

                // Only the item-supplied combination is validated here, by fetching the nominal
                // code for the built specification; the trader and stock defaults are returned
                // without a check.
                if (NominalCodeFactory.Factory.Fetch(NominalModuleFactory.Factory.Fetch().CreateNominalSpecification(accountNumber, costCentre, department)) == null)
                {
                    throw new Exception(string.Format("The nominal specification {0}/{1}/{2} is not valid", accountNumber, costCentre, department));
                }
            }
        }

        /// <summary>
        /// Same query as the string-based GetNominalCode, but returns the matched nominal's
        /// NominalSpecification or null when none matches.
        /// </summary>
        public static NominalSpecification GetNominalSpecification(Sage.Accounting.Application mmsApp, string nominalCode, string costCentre, string department)
        {
            NominalSpecification returnValue = null;
            NominalCodes nominalCodes = NominalCodesFactory.Factory.CreateNew();
            Sage.ObjectStore.Query filter = new Sage.ObjectStore.Query();

            // Default nominal split used
            filter.Filters.Add(new Filter("Reference", nominalCode));
            filter.Filters.Add(new Filter("CostCentreCode", costCentre ?? string.Empty));
            filter.Filters.Add(new Filter("DepartmentCode", department ?? string.Empty));
            nominalCodes.Find(filter);

            if (nominalCodes.First != null)
            {
                returnValue = nominalCodes.First.NominalSpecification;
            }

            return returnValue;
        }

        public static NominalCode GetNominalCode(ZCO.ReportingCategory nominalSpecification)
        {
            var nominalCodes = NominalCodesFactory.Factory.CreateNew();

            // Filters are cleared before adding the three conditions; nominalSpecification must
            // not be null, and a null Code is passed to the Reference filter as is.
            nominalCodes.Query.Filters.Clear();
            nominalCodes.Query.Filters.Add(new Filter("Reference", nominalSpecification.Code));
            nominalCodes.Query.Filters.Add(new Filter("CostCentreCode", nominalSpecification.CostCentre ?? string.Empty));
            nominalCodes.Query.Filters.Add(new Filter("DepartmentCode", nominalSpecification.Department ?? string.Empty));
            nominalCodes.Query.Find();

            // First is null when no nominal matches.
            return nominalCodes.First;
        }
        #endregion

        #region Cash Book
        /// <summary>
        /// Looks up a bank account by its Reference and throws instead of returning null when none
        /// exists; if several match, the first is used.
        /// </summary>
        public static Bank GetBank(string bankReference, Application mmsApp)
        {
            Banks banks = BanksFactory.Factory.CreateNew();
            banks.Query.Filters.Clear();
            banks.Query.Filters.Add(new Filter("Reference", bankReference));
            banks.Query.Find();

            if (banks.First != null)
                return banks.First;

            else throw new ApplicationException("Bank Account not found: " + bankReference);
        }
        #endregion

        #region PersistentObjectCollection Helper Methods

        /// <summary>
        /// Returns null when no object matches; otherwise the matched object's primary key as a
        /// DbKey.
        /// </summary>
        public static DbKey GetPersistentObjectDbKey(this PersistentObjectCollection collection, object value, string field = "Name")
        {
            DbKey returnValue = null;
            PersistentObject po = GetPersistentObject(collection, value, field);

            if (po != null)
            {
                returnValue = po.PrimaryKey.GetDbKey();
                po = null;
            }

            return returnValue;
        }

        /// <summary>
        /// Replaces any filters already on the given collection's query and reloads it, so the
        /// caller's collection is changed by this call; the default field searched is "Name", and
        /// null is returned when nothing matches.
        /// </summary>
        public static PersistentObject GetPersistentObject(this PersistentObjectCollection collection, object value, string field = "Name")
        {
            PersistentObject returnValue = null;

            collection.Query.Filters.Clear();
            collection.Query.Filters.Add(new Filter(field, value));
            collection.Query.Find();
            returnValue = (PersistentObject)collection.First;

            return returnValue;
        }

        #endregion

        /// <summary>
        /// Convenience overload that forwards the list as an array; additionalFilters must not be
        /// null.
        /// </summary>
        public static T ApplyFilters<T>(Func<T> instantiateNewCollection, T sourceCollection, List<Sage.ObjectStore.Filter> additionalFilters) where T : IPersistentObjectCollection
        {
            return ApplyFilters<T>(instantiateNewCollection, sourceCollection, additionalFilters.ToArray());
        }

        /// <summary>
        /// Builds a fresh collection whose query copies the source's filters and Owner, adds the
        /// extra filters and runs it, so the source collection's query and contents are left
        /// unchanged.
        /// </summary>
        public static T ApplyFilters<T>(Func<T> instantiateNewCollection, T sourceCollection, params Sage.ObjectStore.Filter[] additionalFilters) where T : IPersistentObjectCollection
        {
            var returnValue = instantiateNewCollection();
            var searchFilters = new Sage.ObjectStore.Query();
            // Copying into a new Query rather than assigning the source's Query keeps the added
            // filters from appearing on the source collection.
            searchFilters.Copy(sourceCollection.Query);
            searchFilters.Owner = sourceCollection.Owner;
            returnValue.Query = searchFilters;

            foreach (var additionalFilter in additionalFilters)
            {
                returnValue.Query.Filters.Add(additionalFilter);
            }

            returnValue.Query.Find();

            return returnValue;
        }

        #region Analysis Codes / User Fields
        /// <summary>
        /// Sets analysis codes on an IAnalysisCodedEntity based on a Quaberia Collection of AnalysisCodes.
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="analysisCodes"></param>
        public static void SetAnalysisCodes(this IAnalysisCodedEntity entity, ZCO.AnalysisCodeCollection analysisCodes)
        {
            // done is reset after each analysis code so a match for one code does not suppress the
            // warning for the next.
            bool done = false;

            foreach (ZCO.AnalysisCode analysisCode in analysisCodes)
            {
                foreach (AnalysisCodeMapping mapping in entity.AnalysisCodeMappings)
                {
                    // The name must equal the mapping's FriendlyPropertyName exactly, case
                    // included; only the first matching mapping is set.
                    if (analysisCode.Name == mapping.FriendlyPropertyName)
                    {
                        SetAnalysisCode(entity, analysisCode, mapping);
                        done = true;
                        break;
                    }
                }

                if (done)
                {
                    done = false;
                }
                else
                {
                    // Unmatched names are only logged when a workflow log is available, and are
                    // otherwise skipped silently.
                    if (Quaberia.Core.RunTime.CanLog)
                    {
                        Quaberia.Core.RunTime.ActiveWorkflow.Log.Warning(string.Format("Analysis Code does not exist: {0}", analysisCode.Name));
                    }
                }
            }
        }

        /// <summary>
        /// Sets an analysis code on an entity based on a single Quaberia AnalysisCode.
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="analysisCode"></param>
        /// <param name="analysisCodeMapping"></param>
        public static void SetAnalysisCode(this IAnalysisCodedEntity entity, ZCO.AnalysisCode analysisCode, AnalysisCodeMapping analysisCodeMapping)
        {
            try
            {
                // The value is copied into a local so AnalysisValueExists can replace it with the
                // stored spelling before it is written.
                string sageAnalysisCodeValue = analysisCode.Value;

                // The write is refused only when overtyping is not allowed, the value neither
                // exists nor could be created, and the value matters (the code is mandatory, or
                // the value is non-empty). Because of short-circuiting, AnalysisValueExists, which
                // may create a value, runs only when overtype is not allowed; an empty value on a
                // non-mandatory code is still written.
                if (!analysisCodeMapping.AnalysisCode.AllowOvertype && !AnalysisValueExists(ref sageAnalysisCodeValue, analysisCodeMapping.AnalysisCode) && (analysisCodeMapping.IsMandatory || (!analysisCodeMapping.IsMandatory && !sageAnalysisCodeValue.Equals(string.Empty))))
                {
                    if (Quaberia.Core.RunTime.CanLog)
                    {
                        Quaberia.Core.RunTime.ActiveWorkflow.Log.Warning("Unable to set Analysis Code '" + analysisCode.Name + "' to '" + sageAnalysisCodeValue + "': The analysis code does not allow overtype or new values on entry, and the value provided does not already exist");
                    }
                }
                else
                {
                    entity.SetAnalysisValueByPropertyName(analysisCodeMapping.PropertyName, sageAnalysisCodeValue);

                    // Writes the possibly re-cased value back to the caller's analysis code so it
                    // reports what was actually stored.
                    analysisCode.Value = sageAnalysisCodeValue;
                }
            }
            catch (Exception ex)
            {
                // Every exception is logged, when logging is available, and not rethrown, so one
                // failing code does not stop SetAnalysisCodes.
                if (Quaberia.Core.RunTime.CanLog)
                {
                    Quaberia.Core.RunTime.ActiveWorkflow.Log.Error("An unexpected error occurred while trying to set Analysis Code '" + analysisCode.Name + "' with value '" + analysisCode.Value + "'", ex);                    
                }
            }
        }

        /// <summary>
        /// Checks to see if a provided analysis code values exists for a given field. 
        /// If not then new value can be creted if field allows this. 
        /// </summary>
        /// <param name="value">Analysis code value </param>
        /// <param name="analysisCode">Corresponding AnalysisCode in Sage 200. </param>
        public static bool AnalysisValueExists(ref string value, AnalysisCode analysisCode)
        {
            bool valueExists = false;

            // Matching ignores case, and on a match the ref value is replaced by the stored
            // spelling, so "north" becomes "North" if that is the existing value.
            foreach (AnalysisCodeValue av in analysisCode.Values)
            {
                if (string.Equals(value, av.Value, StringComparison.OrdinalIgnoreCase))
                {
                    valueExists = true;
                    value = av.Value;
                    break;
                }
            }

            // When no value matches and the code allows new entries, the value is added and saved
            // along with the analysis code, and the method reports true as if it had existed.
            if (!valueExists && analysisCode.AllowNewOnEntry)
            {
                AnalysisCodeValue analysisCodeValue = (AnalysisCodeValue)analysisCode.Values.AddNew();
                analysisCodeValue.Value = value;
                analysisCodeValue.Update();
                analysisCode.Update();
                // Clearing the parameter only drops this method's reference; the caller's
                // AnalysisCode object is unaffected.
                analysisCode = null;
                analysisCodeValue = null;
                valueExists = true;
            }

            return valueExists;
        }

        public static Dictionary<int, string> GetAnalysisCodeNameMappings(this IAnalysisCodedEntity entity)
        {
            Dictionary<int, string> result = new Dictionary<int, string>();

            foreach (AnalysisCodeMapping mapping in entity.AnalysisCodeMappings)
            {
                // Maps each slot index to its configured name; Dictionary.Add throws if two
                // mappings share a slot index.
                result.Add(mapping.SlotIndex, mapping.Configured);
            }

            return result;
        }

        public static void AddAnalysisCode(ZCO.AnalysisCodeCollection collection, Dictionary<int, string> analysisCodeNameMappings, int slot, string value)
        {
            // Values for slots with no configured name, or with no mapping dictionary at all, are
            // dropped without notice.
            if (analysisCodeNameMappings != null && analysisCodeNameMappings.ContainsKey(slot))
            {
                collection.Add(new ZCO.AnalysisCode { Name = analysisCodeNameMappings[slot], Value = value });
            }
        }
        #endregion
        #region Tax Codes

        public static TaxCode GetTaxCode(int taxCode)
        {
            // The int is narrowed to short, so only codes within short's range map directly to a
            // tax code.
            return TaxCodeFactory.Factory.FetchTaxCodeWithCode((short)taxCode);
        }

        #endregion

        #region Country Codes

        public static CountryCode GetCountryCode(string codeOrName)
        {
            // A null or empty input returns null; otherwise the text is tried first as a code, and
            // only if that finds nothing, as a name.
            return string.IsNullOrEmpty(codeOrName) ? null : GetCountryCodeByCode(codeOrName) ?? GetCountryCodeByName(codeOrName);
        }

        private static CountryCode GetCountryCodeByCode(string code)
        {
            CountryCode returnValue = null;

            // Only two-character inputs are treated as codes; any other length returns null
            // without a query.
            if (code?.Length == 2)
            {
                PersistentCountryCodes countryCodes = new PersistentCountryCodes();
                countryCodes.Query.Filters.Add(new Filter("Code", code));
                countryCodes.Query.Find();

                // Requires exactly one row and a case-insensitive equal code before fetching the
                // full CountryCode through the factory.
                if (countryCodes.Count == 1 && countryCodes.First.Code.Equals(code, StringComparison.CurrentCultureIgnoreCase))
                {
                    returnValue = CountryCodeFactory.Factory.Fetch(code);
                }

                countryCodes = null;
            }

            return returnValue;
        }

        private static CountryCode GetCountryCodeByName(string name)
        {
            CountryCode returnValue = null;

            PersistentCountryCodes countryCodes = new PersistentCountryCodes();
            countryCodes.Query.Filters.Add(new Filter("Name", name));
            countryCodes.Query.Find();

            if (countryCodes.Count == 1 && countryCodes.First.Name.Equals(name, StringComparison.CurrentCultureIgnoreCase))
            {
                // A single exact name match is resolved through its stored code, so the result
                // still passes through the code check.
                returnValue = GetCountryCodeByCode(countryCodes.First.Code);
            }
            else
            {
                // Otherwise the name is converted to a code by the helper, and the result is only
                // used if it is a two-character code that exists.
                returnValue = GetCountryCodeByCode(Quaberia.Core.Helpers.CountryHelper.NameToCode(name));
            }

            countryCodes = null;
            return returnValue;
        }
        #endregion

        /// <summary>
        /// Loads all layout versions and compares names exactly, case included, returning the first
        /// match or null.
        /// </summary>
        public static PersistentSYSDocumentLayoutVersion GetDocumentLayout(string layoutName)
        {
            var layoutVersions = new PersistentSYSDocumentLayoutVersions();

            foreach (PersistentSYSDocumentLayoutVersion version in layoutVersions)
            {
                if (version.Name == layoutName)
                    return version;
            }

            return null;
        }

        /// <summary>
        /// Returns the first document type whose Name matches the query filter, or null when there
        /// is none.
        /// </summary>
        public static PersistentSYSDocumentType GetDocumentType(string typeName)
        {
            PersistentSYSDocumentTypes documentTypes = new PersistentSYSDocumentTypes();

            Sage.ObjectStore.Query filter= new Sage.ObjectStore.Query();
            filter.Filters.Add(new Filter("Name", typeName));

            documentTypes.Find(filter);

            return documentTypes.First;
        }

        /// <summary>
        /// Cache of lower-cased table name to PersistentObject type, with null for tables not
        /// found; created on first use and kept for the life of the process.
        /// </summary>
        private static Dictionary<string, Type> _persistentObjectTypeForTables;
        /// <summary>
        /// Cache of type and lower-cased parent table to the child's foreign key column, with null
        /// where no relationship exists.
        /// </summary>
        private static Dictionary<Tuple<Type, string>, string> _foreignKeyFieldToParentTables;
    }
}
