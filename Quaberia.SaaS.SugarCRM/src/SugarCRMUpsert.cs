/*
 * Imports records from an XML input file into a SugarCRM module through its SOAP client, writing
 * each row that set_entry accepts to a success file and each rejected or failing row, with an
 * error attribute, to a fail file. RunInternal connects, opens both writers, and selects rows by
 * the XPath. When key fields other than id are set, it first calls GetIds, which queries Sugar in
 * batches and adds id attributes to rows that match existing records. The operation type and the
 * presence of an id then decide whether each row is rejected, checked against Sugar or sent. Child
 * elements of a sent row are treated as link fields by SetRelationships, which caches each link
 * field's module and table for the length of one run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SaaS.SugarCRM.OptionProviders;
using Quaberia.SaaS.SugarCRM.Sugar;

namespace Quaberia.SaaS.SugarCRM
{
  
  /// <summary>
  /// Workflow task whose public properties are its settings. A run's results go to the two files
  /// and to InCount, OutCount, ErrorCount and LastResult.
  /// </summary>
  [Serializable]
  [HelpLink("sugarcrm/import-records.html")]
  [Task("SugarCRM Import", "Workflow")]
  public class SugarCRMUpsert : SugarBase
  {

    [DisplayName("Input File")]
    [Description("Enter the Input file containing the records to be inserted or updated.")]
    [Category("File Settings")]
    public QuaberiaObject Input { get; set; }

    [DisplayName("Success File")]
    [Description("The file to output successfully inserted records to.")]
    [Category("File Settings")]
    public QuaberiaObject SuccessFile { get; set; }

    [DisplayName("Fail File")]
    [Description("The file to output failed inserts to.")]
    [Category("File Settings")]
    public QuaberiaObject FailFile { get; set; }

    [DisplayName("Module Name")]
    [Description("Enter the name of the module that is being updated e.g. Accounts")]
    [Editor(typeof(DynamicOptionTypeEditor<ModuleNameOptionProvider, SugarCRMConnection>), typeof(UITypeEditor))]
    [Category("SugarCRM Settings")]
    public QuaberiaObject ModuleName { get; set; }

    [DisplayName("XPath Query")]
    [Description("Enter the XML XPath query to extract records from the input file e.g. Rows/Row")]
    [Category("SugarCRM Settings")]
    public QuaberiaObject XPath { get; set; }

    [DisplayName("Key Field(s)")]
    [Description("The field(s) to use to match existing records (defaults to id).")]
    [Category("SugarCRM Settings")]
    public QuaberiaObject KeyField { get; set; }

    [DisplayName("Operation Type")]
    [Description("The operation to perform against Sugar. Choose insert to create new records, update to modify existing records or upsert to do both.")]
    [Category("SugarCRM Settings")]
    public OperationTypeEnum OperationType { get; set; }

    /// <summary>
    /// Maps a link field name to the module it links to. It is created at the start of RunInternal
    /// and set to null at the end, so SetRelationships only works during a run.
    /// </summary>
    private Dictionary<string, string> _linkFieldModuleCache;
    /// <summary>
    /// Maps a link field name to the table name of its linked module. It is filled in the same step
    /// as the module cache, so both hold the same keys.
    /// </summary>
    private Dictionary<string, string> _linkFieldTableCache;

    /// <summary>
    /// With the default key field "id", RunInternal skips the GetIds matching step and relies on
    /// ids given in the input.
    /// </summary>
    public SugarCRMUpsert()
    {
      Name = "SugarCRM Import";

      ModuleName = new QuaberiaObject("Contacts");
      XPath = new QuaberiaObject("Rows/Row");
      Input = new QuaberiaObject(QuaberiaObjectType.FileValue);
      SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, string.Format("sugar_crm_{0}.xml", "upload_success"));
      FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, string.Format("sugar_crm_{0}.xml", "upload_fail"));
      KeyField = new QuaberiaObject(QuaberiaObjectType.StaticValue, "id");
      OperationType = OperationTypeEnum.Upsert;
    }

    /// <summary>
    /// Returns an empty QuaberiaObject. If Connect fails, no file is opened and the result is Fail.
    /// </summary>
    protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
    {
      progress.Update(0);

      var output = new QuaberiaObject();
      // Fresh caches for each run, so link field metadata is looked up again on every run.
      _linkFieldModuleCache = new Dictionary<string, string>();
      _linkFieldTableCache = new Dictionary<string, string>();
      var moduleName = (string)this.ModuleName;

      if (this.Connect())
      {
        try
        {
          XmlWriterSettings settings = new XmlWriterSettings();
          settings.Indent = true;
          settings.Encoding = RunTime.DefaultEncoding;
          // CloseOutput makes disposing each XmlWriter close its stream too, and CheckCharacters
          // false lets characters that are invalid in XML be written without an error.
          settings.CloseOutput = true;
          settings.CheckCharacters = false;

          using (var inStream = Input.OpenRead("Input File"))
          using (var outStream = SuccessFile.OpenWrite("Success File", false, null, true))
          using (var failStream = FailFile.OpenWrite("Fail File", false, null, true))
          using (var xmlWriter = XmlWriter.Create(outStream, settings))
          using (var failXmlWriter = XmlWriter.Create(failStream, settings))
          {
            xmlWriter.WriteStartDocument();
            failXmlWriter.WriteStartDocument();

            // split the xPath up, turn XPathLastNode into the XML without the last node and save the last node to use when writing out at the end
            var path = ((string)this.XPath).Trim('/');
            // Example: XPath "/Rows/Row/" is trimmed to "Rows/Row", giving nodes ["Rows","Row"].
            // "Rows" is opened as a wrapper element in both files, and "Row" becomes the element
            // name for each written record. A one-segment path writes no wrapper.
            var nodes = path.Split('/');
            var XPathLastNode = nodes[nodes.Length - 1];
            for (var i = 0; i < nodes.Length - 1; i++)
            {
              xmlWriter.WriteStartElement(nodes[i]);
              failXmlWriter.WriteStartElement(nodes[i]);
            }

            // get a list of every record that we need to generate
            var doc = new XmlDocument();
            doc.Load((string)Input);
            // Rows are selected with the untrimmed XPath, and they are live nodes of doc, so ids
            // that GetIds adds to doc are seen by the loop below.
            var rows = doc.SelectNodes((string)this.XPath);
            // InCount is the denominator for progress; the loop only runs when it is above zero,
            // so the division cannot be by zero.
            this.InCount = rows.Count;

            if (this.InCount > 0)
            {
              var client = this._connection.GetSugarSoapPortTypeClient();

              var keyFieldNames = GetKeyFields(moduleName, input);
              // Matching runs for keys such as "email1" or "id, email1", but not for an empty list
              // or one that holds only "id".
              if (keyFieldNames.Count > 0 && (keyFieldNames.Count != 1 || keyFieldNames[0] != "id"))
              {
                try
                {
                  GetIds(client, doc, rows, keyFieldNames);
                }
                catch (Exception)
                {
                  // The error is logged with the key names and rethrown, so the outer catch marks
                  // the whole task as Fail before any row is sent.
                  log.Error(string.Format("An error occurred when trying to match existing records using the key field(s) {0}.", String.Join(", ", keyFieldNames)));
                  throw;
                }
              }

              foreach (XmlNode row in rows)
              {
                // A cancel stops at a row boundary; the documents are still ended below, so both
                // files keep the rows written so far.
                if (progress.Cancelled)
                {
                  log.Debug("Task cancelled.");
                  LastResult = ResultCode.Cancelled;
                  break;
                }

                // Each attribute becomes a name_value pair. An id is sent only when it is
                // non-empty, and paramSetId records that, so id="" counts as no id and Sugar
                // creates a new record.
                var nameValuePair = new List<name_value>();
                var paramSetId = false;
                foreach (XmlAttribute attribute in row.Attributes)
                {
                  if (attribute.Name == "id")
                  {
                    if (!String.IsNullOrEmpty(attribute.Value))
                    {
                      paramSetId = true;
                      nameValuePair.Add(new name_value { name = attribute.Name, value = attribute.Value });
                    }
                  }
                  else
                  {
                    nameValuePair.Add(new name_value { name = attribute.Name, value = attribute.Value });
                  }
                }                

                try
                {
                  // Insert with an id, whether given or matched by GetIds, is rejected without
                  // calling Sugar. row.Attributes["id"] is non-null here because paramSetId is
                  // true.
                  if (this.OperationType == OperationTypeEnum.Insert && paramSetId)
                  {
                    var error = String.Format("The record with id {0} was not uploaded because the operation type is set to insert, and an id was provided or a matching id was found based on the key field(s).", row.Attributes["id"].Value);
                    HandleFailedRecord(failXmlWriter, row, XPathLastNode, error);
                  }
                  else if (this.OperationType == OperationTypeEnum.Update && !paramSetId)
                  {
                    // Update without an id is rejected the same way; both rejections raise
                    // ErrorCount through WriteToFailFile.
                    var error = "The record was not uploaded because the operation type is set to update, and no id was provided and no match was found based on the key field(s).";
                    HandleFailedRecord(failXmlWriter, row, XPathLastNode, error);
                  }
                  else
                  {
                    // check if we're doing an update/upsert and if id has been specified that it actually exists
                    // if it doesn't, you're going to end up with duplicate records so throw an error if this happens.
                    if (this.OperationType == OperationTypeEnum.Upsert || this.OperationType == OperationTypeEnum.Update)
                    {

                      // An empty id attribute skips this check and the row is treated as having
                      // no id.
                      var idAttribute = row.Attributes["id"];
                      if (idAttribute != null && !String.IsNullOrEmpty(idAttribute.InnerText))
                      {
                        var id = idAttribute.InnerText;
                        // An unknown id throws, and the catch below sends the row to the fail
                        // file. So Upsert with an id that does not exist fails instead of creating
                        // a record.
                        if (!RecordExistsInSugarWithId(client, moduleName, id))
                        {
                          var error = $"The record '{id}' was not updated because an id was provided that does not exist in Sugar. If you're creating a new record, remove the id attribute and update/upsert again, otherwise check how you're generating the id field and retry the update/upsert.";
                          throw new Exception(error);
                        }
                      }

                    }

                    // do the insert / update / upsert
                    new_set_entry_result createResult = client.set_entry(_connection.SessionId, moduleName, nameValuePair.ToArray());
                    // OutCount counts every row that set_entry returned for. With ErrorCount, it
                    // drives progress.
                    this.OutCount++;
                    xmlWriter.WriteStartElement(XPathLastNode);

                    // The id is written first only for rows that came without one, so the success
                    // file carries the id Sugar returned. Otherwise WriteAttributes writes the
                    // row's own id.
                    if (!paramSetId)
                    {
                      xmlWriter.WriteAttributeString("id", createResult.id);
                    }
                    WriteAttributes(row, xmlWriter);

                    // see if there are any relationships set up
                    if (row.HasChildNodes && SetRelationships(client, row, createResult.id))
                    {
                      // Child nodes are copied only when SetRelationships created at least one
                      // relationship. The && means SetRelationships is only called for rows that
                      // have children.
                      WriteChildNodes(row, xmlWriter);
                    }
                    xmlWriter.WriteEndElement();
                  }
                }
                catch (Exception ex)
                {
                  // Any exception for this row, from the id check or set_entry, goes to the fail
                  // file, and the loop goes on with the next row.
                  HandleFailedRecord(failXmlWriter, row, XPathLastNode, ex);
                }

                // Example: 24 sent plus 6 failed out of 120 rows gives round(30 / 120 * 100) = 25.
                progress.Update((int)Math.Round(((double)(this.OutCount + this.ErrorCount)) / this.InCount * 100, 0));
              }
            }

            // WriteEndDocument also closes the wrapper elements that were opened from the XPath
            // segments.
            xmlWriter.WriteEndDocument();
            failXmlWriter.WriteEndDocument();
          }

          // This is reached even after a cancel, so the cancelled result is kept in that case.
          LastResult = progress.Cancelled ? ResultCode.Cancelled : ResultCode.Success;
        }
        catch (Exception ex)
        {
          // Failures outside the per-row handling, such as a bad input file, unknown key fields or
          // a failed lookup batch, land here and fail the task.
          log.Error(ex);
          LastResult = ResultCode.Fail;
        }
      }
      else
        LastResult = ResultCode.Fail;

      // Progress is completed on every path, including a failed Connect, and the caches are
      // released for the next run.
      progress.Complete();

      _linkFieldModuleCache = null;
      _linkFieldTableCache = null;
      return output;
    }

    /// <summary>
    /// Strips a "Module." prefix from key names. Example: with module Contacts, "Contacts.email1"
    /// becomes "email1", while "Accounts.name" stays as it is. Entries are changed in place in the
    /// list returned by the KeyField conversion.
    /// </summary>
    private List<string> GetKeyFields(string workingModuleName, QuaberiaObject input)
    {
      var keyFieldNames = (List<string>)KeyField;        

      for (var i = 0; i < keyFieldNames.Count; i++)
      {
        if (keyFieldNames[i].StartsWith(workingModuleName + "."))
        {
          keyFieldNames[i] = keyFieldNames[i].Substring(workingModuleName.Length + 1);
        }
      }

      return keyFieldNames; 
    }

    private void GetIds(sugarsoapPortTypeClient client, XmlDocument doc, XmlNodeList rows, List<string> keyFieldNames)
    {
      // Each get_entry_list query covers at most this many rows, which keeps the query string
      // bounded.
      const int keyFieldBatchCount = 50; // don't make this too big or the get_entry_list will fail!
      var keyFieldBatch = 0;
      StringBuilder queryBuilder = null;

      // GetFullKeyFieldNames throws for a key the module lacks, so a bad key field stops matching
      // before any query is built.
      var moduleFields = client.get_module_fields(_connection.SessionId, (string)ModuleName, keyFieldNames.ToArray());
      var fullKeyFieldNames = GetFullKeyFieldNames(moduleFields, keyFieldNames);
      Parent.Log.Debug(string.Format("Looking for matching records based on {0}", string.Join(", ", fullKeyFieldNames)));

      for (var i = 0; i < rows.Count; i++)
      {
        // don't include records that already have an id OR don't have the key field(s) in the load
        var row = rows.Item(i);
        var containsId = (row.Attributes["id"] != null && !string.IsNullOrEmpty(row.Attributes["id"].Value));
        // Rows that already have an id, or lack a value for any key, are left out of the query and
        // keep their current state.
        if (!containsId && RecordHasKeyFields(row, keyFieldNames))
        {
          if (queryBuilder == null)
          {
            queryBuilder = new StringBuilder("(");
          }

          if (keyFieldBatch > 0)
          {
            queryBuilder.Append(") OR (");
          }

          // sanitise the value to stop the query from breaking - using syntax from MySQL here
          for (var j = 0; j < keyFieldNames.Count; j++)
          {
            if (j > 0)
              queryBuilder.Append(" AND ");

            queryBuilder.AppendFormat("{0} = '{1}'", fullKeyFieldNames[j], EscapeQueryValue(row.Attributes[keyFieldNames[j]].Value));
          }
          keyFieldBatch++;          
        }

        // && binds tighter than ||, so a query is sent when the batch is full, or at the last row
        // if the batch is not empty. Example: 120 qualifying rows give queries after row 50, row
        // 100, and at the last row with 20.
        if (keyFieldBatch == keyFieldBatchCount || (i == rows.Count - 1) && keyFieldBatch > 0)
        {
          queryBuilder.Append(")");

          // Only the key fields are selected, with at most 9999 results, which is enough for a
          // batch of 50 unless many records share the same keys.
          var lookupResults = client.get_entry_list(_connection.SessionId, (string)ModuleName, queryBuilder.ToString(), string.Empty, 0, keyFieldNames.ToArray(), new link_name_to_fields_array[0], 9999, 0, false);
          queryBuilder = null;
          keyFieldBatch = 0;
          // ProcessLookupResult scans every row still without an id, not just this batch; rows
          // matched by earlier batches now have an id and are skipped.
          ProcessLookupResult(doc, rows, keyFieldNames, lookupResults);
        }
      }
    }

    /// <summary>
    /// Returns names in the same order as keyFieldNames, so index j in GetIds pairs each qualified
    /// name with its attribute. The table prefix comes from GetFieldName.
    /// </summary>
    private List<string> GetFullKeyFieldNames(new_module_fields fields, List<string> keyFieldNames)
    {
      var result = new List<string>();
      foreach(var keyField in keyFieldNames)
      {
        var field = fields.module_fields.FirstOrDefault(f => f.name == keyField);
        if (field != null)
        {
          result.Add(GetFieldName(fields.table_name, keyField));
        }
        else
        {
          throw new Exception(String.Format("The '{0}' field does not exist in the '{1}' module",
          keyField, ModuleName));
        }
      }
      return result;
    }

    /// <summary>
    /// True only if every key attribute is present and non-empty.
    /// </summary>
    private bool RecordHasKeyFields(XmlNode row, List<string> keyFieldNames)
    {
      foreach (var keyFieldName in keyFieldNames)
      {
        if (row.Attributes[keyFieldName] == null || String.IsNullOrEmpty(row.Attributes[keyFieldName].Value))
        {
          return false;
        }
      }

      return true;
    }

    /// <summary>
    /// Each id-less row takes the id of the first entry that matches all its keys. Rows with
    /// identical key values therefore all get the same id.
    /// </summary>
    private void ProcessLookupResult(XmlDocument doc, XmlNodeList rows, List<string> keyFieldNames, get_entry_list_result_version2 lookupResults)
    {
      // don't process rows that already have an id - that is clearly not what the user expects
      foreach (var row in rows.Cast<XmlNode>().Where(node => node.Attributes["id"] == null || String.IsNullOrEmpty(node.Attributes["id"].Value)))
      {
        // loop through the returned result to see if we have any matches
        foreach (var result in lookupResults.entry_list)
        {
          if (IsMatch(row, result, keyFieldNames))
          {
            // create an id attribute on the record
            var idAttribute = doc.CreateAttribute("id");
            idAttribute.Value = result.id;
            row.Attributes.Append(idAttribute);

            // match has been found, exit the loop
            break;
          }
        }
      }
    }

    /// <summary>
    /// Compares the unqualified key names from name_value_list with the row's attributes by exact
    /// string equality, so a difference in case or spacing means no match.
    /// </summary>
    private bool IsMatch(XmlNode record, entry_value lookupResult, List<string> keyFieldNames)
    {
      foreach (var keyFieldName in keyFieldNames)
      {
        var resultKeyVal = lookupResult.name_value_list.FirstOrDefault(f => f.name == keyFieldName);
        var recordAttribute = record.Attributes[keyFieldName];
        if (resultKeyVal == null || recordAttribute == null || resultKeyVal.value != recordAttribute.Value)
        {
          return false;
        }
      }

      return true;
    }

    /// <summary>
    /// Logs the exception and records its Message as the row's error.
    /// </summary>
    private void HandleFailedRecord(XmlWriter failXmlWriter, XmlNode record, string elementName, Exception ex)
    {
      Parent.Log.Error(ex);
      WriteToFailFile(failXmlWriter, record, elementName, ex.Message);
    }

    /// <summary>
    /// Logs the error text for a row that was rejected before reaching Sugar.
    /// </summary>
    private void HandleFailedRecord(XmlWriter failXmlWriter, XmlNode record, string elementName, string error)
    {
      Parent.Log.Error(error);
      WriteToFailFile(failXmlWriter, record, elementName, error);
    }

    /// <summary>
    /// Writes the row's attributes and then an error attribute, and copies children raw, so the
    /// failed row can be corrected and loaded again.
    /// </summary>
    private void WriteToFailFile(XmlWriter failXmlWriter, XmlNode record, string elementName, string error)
    {
      ErrorCount++;
      failXmlWriter.WriteStartElement(elementName);
      WriteAttributes(record, failXmlWriter);
      failXmlWriter.WriteAttributeString("error", error);
      if (record.HasChildNodes)
      {
        WriteChildNodes(record, failXmlWriter);
      }
      failXmlWriter.WriteEndElement();
    }

    private void WriteAttributes(XmlNode row, XmlWriter writer)
    {
      // An empty id is not written, as the id that set_entry returned is written in its place.
      foreach (XmlAttribute attribute in row.Attributes.Cast<XmlAttribute>().Where(a => a.Name != "id" || !String.IsNullOrEmpty(a.Value)))
      {
        writer.WriteAttributeString(attribute.Name, attribute.Value);
      }
    }

    private void WriteChildNodes(XmlNode row, XmlWriter writer)
    {
      foreach (XmlNode childNode in row.ChildNodes)
      {
        // WriteRaw writes OuterXml without escaping, so nested relationship elements are
        // reproduced as they were in the input.
        writer.WriteRaw(childNode.OuterXml);
      }
    }

    /// <summary>
    /// Each child element of a row names a link field, and its element children give related ids,
    /// either as an id element or as a field value to look up in the linked module. Returns true if
    /// any set_relationship reported no failures. Errors for a link field are logged and do not
    /// fail the row.
    /// </summary>
    private bool SetRelationships(sugarsoapPortTypeClient client, XmlNode row, string recordId)
    {
      var validRelationship = false;
      var moduleName = (string)ModuleName;

      // set relationships based on the ID of the link field specified on the record
      foreach (XmlNode relationshipToCreate in row.ChildNodes)
      {
        var linkFieldName = relationshipToCreate.Name;
        try
        {
          // the link field can have multiple ids or other attributes to look up the related records by which we need to sort out here
          // submitted in the format of record (with all the | altered to _)
          // <Members ID="123">
          // <Members_ID_Member_Entries_Rel ID="456321_346" />
          // <Members_emails ID="test.456123321.654@example.org" />
          // </Members>

          var ids = new List<string>();
          // get a list of the child elements (remove things like properties sets etc)
          foreach (XmlNode childElement in relationshipToCreate.ChildNodes.Cast<XmlNode>()
            .Where(node => node.NodeType == XmlNodeType.Element))
          {
            if (childElement.Name == "id")
            {
              // An id element is used as given, without checking that the related record exists.
              ids.Add(childElement.InnerText);
            }
            else
            {
              // we need to query Sugar to find the id of the record we're linking based on something that's passed into the load
              string idQuery;

              // ok, we need to find out here what module and table has been created as the link field e.g. Accounts and accounts
              if (!_linkFieldModuleCache.ContainsKey(linkFieldName))
              {
                // First use of a link field: its metadata gives the linked module, and a second
                // call gets that module's table name. Both are cached for the rest of the run.
                var linkedFieldMetadata = client.get_module_fields(_connection.SessionId, moduleName, new[] { linkFieldName });
                if (linkedFieldMetadata.link_fields.Length > 0)
                {
                  var newModule = linkedFieldMetadata.link_fields[0].module;
                  if (!String.IsNullOrEmpty(newModule))
                  {
                    // set and execute the cache at same time
                    _linkFieldModuleCache.Add(linkFieldName, newModule);
                    var newModuleFieldMetadata = client.get_module_fields(_connection.SessionId, newModule, new string[0]);
                    _linkFieldTableCache.Add(linkFieldName, newModuleFieldMetadata.table_name);
                  }
                  else
                  {
                    throw new Exception(string.Format("Unable to look up record ids based on the link field '{0}'. Please specify the id rather than {1} in the input file.", 
                      linkFieldName, childElement.Name));
                  }
                }
                else
                {
                  throw new Exception(String.Format("The link field '{0}' specified on record ID {1} was not found.", 
                    linkFieldName, recordId ));
                }
              }

              // Example: link field accounts on table accounts, element name with text O'Neil,
              // gives "accounts.name = 'O''Neil'". A custom field ending in _c is left
              // unqualified.
              idQuery = string.Format("{0} = '{1}'", GetFieldName(_linkFieldTableCache[linkFieldName], childElement.Name), EscapeQueryValue(childElement.InnerText));
              // At most one result is fetched and its id used. When there is no match, the error
              // is logged and that element is skipped.
              var lookupResult = client.get_entry_list(_connection.SessionId, _linkFieldModuleCache[linkFieldName], idQuery, string.Empty, 0, new string[0], new link_name_to_fields_array[0], 1, 0, false);
              if (lookupResult.entry_list.Length > 0)
              {
                ids.Add(lookupResult.entry_list[0].id);
              }
              else
              {
                Parent.Log.Error(string.Format("No {0} found with {1} = {2}. Link field '{3}' not set on record ID {4}.", _linkFieldModuleCache[linkFieldName], childElement.Name, childElement.InnerText, linkFieldName, recordId));
              }
            }
          }

          foreach(var id in ids)
          {
            // set the relationship for this link field
            var result = client.set_relationship(_connection.SessionId, moduleName, recordId, linkFieldName, new[] { id }, new name_value[0], 0);
            if (result.failed > 0)
            {
              Parent.Log.Error(string.Format("Failed to create a relationship between the {0} with ID {1} and record ID {2}.",
                moduleName, recordId, id));
            }
            else
            {
              validRelationship = true;
            }
          }
        }
        catch (Exception ex)
        {
          // The error is wrapped with the link field and record id, and the loop moves on to the
          // next link field.
          Parent.Log.Error(new Exception(string.Format("Failed to process related records for link field '{0}' on record ID {1}. {2}", 
            linkFieldName, recordId, ex.Message), ex));
        }
      }

      return validRelationship;
    }

    /// <summary>
    /// Example: "It's" becomes "It''s", and "C:\x" becomes "C:\\x", so the value stays inside its
    /// quoted literal.
    /// </summary>
    private static string EscapeQueryValue(string value)
    {
      // MySQL string literal syntax: backslash and single quote must both be escaped
      return value.Replace("\\", "\\\\").Replace("'", "''");
    }

    /// <summary>
    /// Example: table contacts with field email1 gives "contacts.email1", and field region_c gives
    /// "region_c".
    /// </summary>
    private string GetFieldName(string table, string field)
    {
      // Sugar's custom fields can't be cross referenced with table name - it's a bug, but until it's fixed we have to remove it
      if (field.EndsWith("_c"))
      {
        return field;
      }
      else
      {
        return table + "." + field;
      }
    }

    /// <summary>
    /// Requests only the id field, and treats the record as existing when the first name_value
    /// entry returned is named "id".
    /// </summary>
    private bool RecordExistsInSugarWithId(sugarsoapPortTypeClient client, string module, string id)
    {
      var fieldsToGet = new List<string> { "id" };

      var result = client.get_entry(_connection.SessionId, module, id, fieldsToGet.ToArray(), null, false);
      return result.entry_list[0].name_value_list[0].name == "id";
    }
  }
}
