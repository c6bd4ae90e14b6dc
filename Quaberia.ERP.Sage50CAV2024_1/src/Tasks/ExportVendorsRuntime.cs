/*
 * Exports vendors, one record per row. BuildIdQuery selects vendor IDs within the date filter.
 * BuildRecordQuery loads name, address, contact and currency details for a given set of those IDs.
 * ProcessRow copies each row into the current Vendor record and emits it at once.
 */
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Database.SqlBuilder;
using Quaberia.Database.SqlBuilder.Objects;
using Quaberia.ERP.Sage50CAV2024_1.Model;
using System.Collections.Generic;
using System.Data;

namespace Quaberia.ERP.Sage50CAV2024_1.Tasks
{
	class ExportVendorsRuntime : BaseExportTaskRuntime<Vendor>
	{
		protected override SelectQuery BuildIdQuery()
		{
			var query = new SelectQuery
			{
				Columns =
				{
					"tVendor.lId"
				},
				Tables =
				{
					"tVendor"
				}
			};
			query.WhereClause.AddRange(BuildDateFilterWhereClause("tVendor"));
			return query;
		}

		protected override SelectQuery BuildRecordQuery(IEnumerable<string> recordIds)
		{
			return new SelectQuery
			{
				Columns =
				{
					"tVendor.sName",
					"tVendor.sCntcName",
					"tVendor.sStreet1",
					"tVendor.sStreet2",
					"tVendor.sCity",
					"tVendor.sProvState",
					"tVendor.sPostalZip",
					"tVendor.sCountry",
					"tVendor.sPhone1",
					"tVendor.sPhone2",
					"tVendor.sFax",
					"tVendor.sEmail",
					"tVendor.sWebSite",
					"tVendor.dtASDate",
					"tVendor.tmASTime",
					"tCurrncy.sCurrCode",
				},
				Tables =
				{
					"tVendor"
				},
				Joins =
				{
					new Join
					{
						// The inner join drops any vendor whose lCurrncyId has no tCurrncy row, so
						// such an ID can pass the ID query yet produce no record.
						JoinType = Database.SqlBuilder.Enums.JoinTypeEnum.Inner,
						FromTable = "tVendor",
						FromColumn = "lCurrncyId",
						ToTable = "tCurrncy",
						ToColumn = "lId"
					}
				},
				WhereClause =
				{
					BuildRecordIdFilter("tVendor.lId", recordIds)
				}
			};
		}

		/// <summary>
		/// Calling ToString on a DBNull column gives an empty string, so a missing value exports as
		/// empty text rather than failing a cast.
		/// </summary>
		protected override void ProcessRow(DataRow row)
		{
			CurrentRecord.Name = row["sName"].ToString();
			CurrentRecord.CurrencyCode = row["sCurrCode"].ToString();
			CurrentRecord.Contact = row["sCntcName"].ToString();
			CurrentRecord.Street1 = row["sStreet1"].ToString();
			CurrentRecord.Street2 = row["sStreet2"].ToString();
			CurrentRecord.City = row["sCity"].ToString();
			CurrentRecord.Province = row["sProvState"].ToString();
			CurrentRecord.PostalCode = row["sPostalZip"].ToString();
			CurrentRecord.Country = row["sCountry"].ToString();
			CurrentRecord.Phone1 = row["sPhone1"].ToString();
			CurrentRecord.Phone2 = row["sPhone2"].ToString();
			CurrentRecord.Fax = row["sFax"].ToString();
			CurrentRecord.Email = row["sEmail"].ToString();
			CurrentRecord.Website = row["sWebSite"].ToString();

			// The working modified date is updated from the dtASDate and tmASTime pair before the
			// record is emitted, so every exported vendor contributes to it.
			UpdateWorkingModifiedDate(row, "dtASDate", "tmASTime");

			OutputCurrentRecord();
		}
	}
}
