/*
 * Task that pages through a Sugar CRM module with get_entry_list and streams each returned record
 * as an XML row element into the output file, all under one root element. For each row it runs the
 * configured sub queries as relationship lookups, nesting their results inside the row and
 * recursing into their own sub queries. ValidateSubQueries runs first so that every record carries
 * the id field its sub queries look up. Upgrade moves older definitions from the flat hidden
 * properties into Query and FieldList, then lets the base upgrade migrate the connection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SaaS.SugarCRM.Objects;
using Quaberia.SaaS.SugarCRM.Sugar;

namespace Quaberia.SaaS.SugarCRM
{
	[Serializable]
	[Task("SugarCRM Query", "Workflow")]
	[HelpLink("sugarcrm/export-records.html")]
	[AllowedLicensedComponent("Quaberia.Dashboards.SugarCrm.dll")]
	public class SugarCRMQuery : SugarBase
	{
		#region Private fields

		/// <summary>
		/// Records requested per get_entry_list call; also the unit used to count pages.
		/// </summary>
		private const int PageSize = 200;

		#endregion

		#region Properties

		[Category("SugarCRM Settings")]
		[DisplayName("Query")]
		[Description("The query to run on Sugar CRM.")]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public RootQuery Query { get; set; }

		[Category("SugarCRM Settings")]
		[DisplayName("Output File")]
		[Description("Enter the name of the file to output the data set to e.g. contacts.xml.")]
		public QuaberiaObject OutputFile { get; set; }

		/// <summary>
		/// RunInternal maps -1 to a cap of 999999 records.
		/// </summary>
		[Category("SugarCRM Settings")]
		[DisplayName("Maximum Records")]
		[Description("Enter the maximum number of records the query should return or -1 for all records.")]
		public int MaximumRecords { get; set; }

		#region Browsable properties - for backwards compatibility with existing task definitions

		/// <summary>
		/// Hidden legacy settings. Upgrade copies them into Query, and RunInternal reads only
		/// Query.
		/// </summary>
		[Browsable(false)]
		public QuaberiaObject ModuleName { get; set; }

		[Browsable(false)]
		public QuaberiaObject Fields { get; set; }

		[Browsable(false)]
		public QuaberiaObject Criteria { get; set; }

		[Browsable(false)]
		public QuaberiaObject Order { get; set; }

		[Browsable(false)]
		public bool IncludeDeleted { get; set; }

		[Browsable(false)]
		public QuaberiaObject XmlRootName { get; set; }

		[Browsable(false)]
		public QuaberiaObject XmlRowName { get; set; }

		#endregion

		[Browsable(false)]
		public int Offset { get; set; }

		#endregion

		#region Constructor

		public SugarCRMQuery()
		{
			base.Name = "SugarCRM Query";

			MaximumRecords = -1;
			OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "sugar_crm_query.xml");
			Query = new RootQuery();

			ModuleName = new QuaberiaObject(QuaberiaObjectType.StaticValue, "Accounts");
			Order = new QuaberiaObject(QuaberiaObjectType.StaticValue, string.Empty);
			XmlRootName = new QuaberiaObject("Rows");
			XmlRowName = new QuaberiaObject("Row");
			IncludeDeleted = false;
			Criteria = new QuaberiaObject(QuaberiaObjectType.StaticValue);
			Fields = new QuaberiaObject(QuaberiaObjectType.ListValue);

			Offset = 0;
		}

		#endregion

		#region Overrides

		protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			progress.Update(0);
			QuaberiaObject output = new QuaberiaObject();

			int resultCount = 0;
			int pageNumber = 1;
			int totalPages = 1;
			string xmlRootNameStr = Query.XmlRootName;
			string xmlRowNameStr = Query.XmlRowName;

			int maximumRecords = MaximumRecords == -1 ? 999999 : MaximumRecords;

			try
			{
				ValidateSubQueries(Query);
				if (Connect())
				{
					sugarsoapPortTypeClient soapClient = _connection.GetSugarSoapPortTypeClient();
					// CloseOutput makes disposing the writer close the file stream too.
					// CheckCharacters false lets characters that are invalid in XML pass through
					// unchecked.
					XmlWriterSettings settings = new XmlWriterSettings { Indent = true, Encoding = RunTime.DefaultEncoding, CloseOutput = true, CheckCharacters = false };

					using (Stream outputStream = OutputFile.OpenWrite(@"Output File", false, null, true))
					using (XmlWriter xmlWriter = XmlWriter.Create(outputStream, settings))
					{
						//Start building the XML
						xmlWriter.WriteStartElement(xmlRootNameStr);

						// Read after ValidateSubQueries, so the list already includes sub query id
						// fields. With no fields nothing is requested, and the file holds only an
						// empty root element.
						string[] fields = Query.FieldList.Fields.ToArray();
						if (fields.Length > 0)
						{
							//Page through the results
							while ((pageNumber <= totalPages) && !Parent.Progress.Cancelled)
							{
								int resultsToReturn = PageSize;
								// Requests a short final page at the cap. With a cap of 450 and
								// 400 records already written, 50 are requested.
								if (OutCount + PageSize > maximumRecords)
								{
									resultsToReturn = maximumRecords - OutCount;
								}

								log.Debug($@"Downloading results page {pageNumber}", LogLevelEnum.Task);
								// resultCount is the offset sent to the server, and it advances
								// from next_offset after each page.
								get_entry_list_result_version2 results = soapClient.get_entry_list(_connection.SessionId, Query.FieldList.ModuleName, Query.Criteria, Query.Order, resultCount, fields,
									new link_name_to_fields_array[0], resultsToReturn, Query.IncludeDeleted ? 1 : 0, false);

								if (results != null)
								{
									//Update total count of records (if available)
									if (results.total_count >= 0)
									{
										InCount = Math.Min(results.total_count, maximumRecords);
										totalPages = InCount / PageSize;
										if (InCount % PageSize > 0)
										{
											totalPages++;
										}
									}
									else
									{
										InCount += results.entry_list.Length;
										if (results.entry_list.Length == PageSize)
										{
											totalPages++;
										}
									}

									resultCount = results.next_offset;

									// Progress percentages are reported only when the total is
									// known, because otherwise InCount is still growing.
									ProcessResults(soapClient, results.entry_list, xmlWriter, xmlRowNameStr, results.total_count >= 0);

									pageNumber++;
								}
								else
								{
									log.Error("Sugar CRM returned an unexpected response");
									break;
								}
							}

							// The file is returned as output only when a query actually ran.
							output = OutputFile.ToTaskReturnFile();
						}
						else
						{
							log.Info("No fields specified for query - no results returned");
						}
						xmlWriter.WriteEndElement();
					}
					if (!progress.Cancelled)
					{
						base.LastResult = ResultCode.Success;
					}
					else
					{
						base.LastResult = ResultCode.Cancelled;
					}
				}
				else
				{
					base.LastResult = ResultCode.Fail;
				}
			}
			catch (Exception ex)
			{
				log.Error(ex);
				base.LastResult = ResultCode.Fail;
			}
			progress.Complete();

			return output;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Writes each record as a row element whose attributes are its name/value pairs, with any
		/// sub query results as child elements. Each record is counted in OutCount, which drives
		/// the page size check. Cancellation stops the loop before the next record. For progress,
		/// 150 written out of 450 reports 33.
		/// </summary>
		private void ProcessResults(sugarsoapPortTypeClient client, entry_value[] results, XmlWriter writer, string rowName, bool updateProgress)
		{
			foreach (entry_value item in results)
			{
				if (Parent.Progress.Cancelled)
				{
					base.LastResult = ResultCode.Cancelled;
					return;
				}

				//For each SugarCRM item, create a Row element
				writer.WriteStartElement(rowName);

				//Write each name/value in the list to an attribute
				foreach (name_value nameValue in item.name_value_list)
				{
					writer.WriteAttributeString(nameValue.name, nameValue.value);
				}

				//Run any sub queries for this item
				if (Query.SubQueries != null)
				{
					foreach (SubQuery subQuery in Query.SubQueries)
					{
						RunSubQuery(client, item, Query.FieldList.ModuleName, subQuery, writer);
					}
				}

				writer.WriteEndElement();
				OutCount++;

				if (updateProgress)
				{
					Parent.Progress.Update((int)((OutCount / (double)InCount) * 100));
				}
			}
		}

		/// <summary>
		/// Recursively adds each sub query's IdField to its parent query's field list, so parent
		/// records carry the id that RunSubQuery looks up. The recursive call does the same for
		/// nested sub queries against the sub query's own list.
		/// </summary>
		private void ValidateSubQueries(BaseQuery query)
		{
			if (query.SubQueries != null)
			{
				foreach (SubQuery subQuery in query.SubQueries)
				{
					List<string> fields = query.FieldList.Fields;
					if (!fields.Contains(subQuery.IdField))
					{
						fields.Add(subQuery.IdField);
						query.FieldList.Fields = (List<string>)(QuaberiaObject)fields;
					}
					ValidateSubQueries(subQuery);
				}
			}
		}

		private void RunSubQuery(sugarsoapPortTypeClient client, entry_value record, string primaryModule, SubQuery sq, XmlWriter xmlWriter)
		{
			string sqXmlRootName = sq.XmlRootName;
			string sqXmlRowName = sq.XmlRowName;

			// The sub query's root element is written for every parent record, even when no
			// related records come back.
			xmlWriter.WriteStartElement(sqXmlRootName, "");
			// First throws if the record lacks the id field; ValidateSubQueries prevents that by
			// adding the field to the request.
			string idValue = record.name_value_list.First(field => field.name == sq.IdField).value;

			//Perform a relationship query
			get_entry_result_version2 results = client.get_relationships(_connection.SessionId, primaryModule, idValue, sq.FieldList.LinkFieldName, sq.Criteria, sq.FieldList.Fields.ToArray(),
				new link_name_to_fields_array[0], 0, string.Empty, 0, 99999);

			//Write the results to the XML
			foreach (entry_value result in results.entry_list)
			{
				xmlWriter.WriteStartElement(sqXmlRowName, "");
				foreach (name_value nameValue in result.name_value_list)
				{
					xmlWriter.WriteAttributeString(nameValue.name, nameValue.value);
				}

				//Run any sub queries for this item
				if (sq.SubQueries != null)
				{
					foreach (SubQuery subQuery in sq.SubQueries)
					{
						// Nested sub queries use this sub query's module as their primary module
						// and the related record as their parent.
						RunSubQuery(client, result, sq.FieldList.ModuleName, subQuery, xmlWriter);
					}
				}

				xmlWriter.WriteEndElement();
			}

			xmlWriter.WriteEndElement();
		}

		#endregion

		public override void Upgrade(Version serializedVersion)
		{
			Version upgradeToVersion = new Version(1, 5, 52);
			if (ShouldUpgrade(serializedVersion, upgradeToVersion))
			{
				// Copies the flat legacy settings into a new RootQuery. The next step reads Fields
				// and ModuleName from Query, so when both steps apply it packs these copied values
				// into a FieldList.
				Query = new RootQuery
				{
					ModuleName = this.ModuleName,
					Fields = this.Fields,
					Criteria = this.Criteria,
					IncludeDeleted = this.IncludeDeleted,
					Order = this.Order,
					XmlRootName = this.XmlRootName,
					XmlRowName = this.XmlRowName
				};
			}

			upgradeToVersion = new Version(1, 5, 54);
			if (ShouldUpgrade(serializedVersion, upgradeToVersion))
			{
				FieldList fieldList = new FieldList
				{
					Fields = (List<string>) Query.Fields,
					ModuleName = Query.ModuleName
				};
				Query.FieldList = fieldList;
			}

			// The base step then turns the legacy connection settings into a saved connection.
			base.Upgrade(serializedVersion);
		}
	}
}
