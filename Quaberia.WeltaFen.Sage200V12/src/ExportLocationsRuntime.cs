/*
 * Exports Sage 200 warehouses as Location records. The base runtime gets the warehouse collection,
 * the element name and two filters: one selects warehouses created on or after the export's
 * created-date setting, the other selects those whose OpLock is greater than the stored task
 * value. ProcessRecord maps each warehouse, with the address built by ProcessAddress, then
 * attaches custom fields. It feeds the OpLock and created date into the working values that later
 * runs filter on.
 */
using System.Collections.Generic;
using Sage.Accounting;
using Sage.Accounting.Financials;
using Sage.Accounting.PersistentObjects;
using Sage.ObjectStore;
using WeltaFen.Objects;
using Quaberia.Core.Objects;
using Quaberia.Core;
using Quaberia.Database.SqlBuilder.Enums;
using Quaberia.Database.SqlBuilder.Objects;

namespace WeltaFen.Sage200V12
{
    public class ExportLocationsRuntime : BaseSdkExportTaskRuntime<PersistentWarehouse, Location>
    {
        protected override void Initialise()
        {
            // Location custom fields are read from the Warehouse table, which holds the same row
            // that is passed to AddCustomFieldCollectionToConnectObject.
            RegisterConnectObjectCustomFieldTables<Location>("Warehouse");
        }

        internal override PersistentObjectCollection GetCollection()
        {
            return new PersistentWarehouses();
        }

        internal override string GetKeyFilterProperty()
        {
            return "Warehouse"; // referential integrity field for custom fields
        }

        internal override List<WhereClause> GetNewFilters(PersistentObjectCollection collection)
        {
            List<WhereClause> filter = new List<WhereClause>();

            // No join is added, so only the warehouse row's own created date decides whether it
            // counts as new.
            WhereClause whereClause = new WhereClause
            {
                Where =
                {
                    new Where
                    {
                        FieldName = "Warehouse.DateTimeCreated",
                        Comparison = ComparisonEnum.GreaterThanOrEqualTo,
                        LiteralValue = false,
                        Value = ExportSettings.DateTimeCreated
                    }
                }
            };

            filter.Add(whereClause);
            return filter;
        }

        internal override List<WhereClause> GetModifiedFilters(PersistentObjectCollection collection)
        {
            List<WhereClause> filter = new List<WhereClause>();

            string opLockValue = GetTaskOpLockValueForQuery();

            // Strictly greater than, so a warehouse whose OpLock equals the stored value is not
            // picked up again.
            WhereClause whereClause = new WhereClause
            {
                Where =
                {
                    new Where
                    {
                        FieldName = "Warehouse.OpLock",
                        Comparison = ComparisonEnum.GreaterThan,
                        LiteralValue = true,
                        Value = opLockValue
                    }
                }
            };

            filter.Add(whereClause);
            return filter;
        }

        internal override string GetElementName()
        {
            return "Locations";
        }

        internal override Location ProcessRecord(PersistentWarehouse warehouse)
        {
            // The warehouse key serves both as UniqueId and as the lookup key for the external Id.
            var oid = warehouse.PrimaryKey.Value.ToString();

            // create P to P domain object 
            Location connectObj = new Location
            {
                Id = Truth.GetExternalId(new Location(), oid, Parent.Id),
                UniqueId = oid,
                Name = warehouse.Name,
                Description = warehouse.Description,
                AllowSalesTrading = warehouse.UseForSalesTrading,
                Address = ProcessAddress(warehouse),
                VatCountryCode = warehouse.CountryCode?.Code
            };

            AddCustomFieldCollectionToConnectObject(warehouse, connectObj);

            // record max values for incremental op lock and created date
            UpdateWorkingOpLock(warehouse.OpLock);
            UpdateWorkingCreatedDate(warehouse.DateTimeCreated);

            return connectObj;
        }

        private Contact ProcessAddress(PersistentWarehouse warehouse)
        {
            // A flat copy of the warehouse's postal fields: PostalName becomes the Company, City
            // the Town, and Contact the ContactName.
            Contact addressObj = new Contact
            {
                Company = warehouse.PostalName,
                Address1 = warehouse.AddressLine1,
                Address2 = warehouse.AddressLine2,
                Address3 = warehouse.AddressLine3,
                Address4 = warehouse.AddressLine4,
                Town = warehouse.City,
                County = warehouse.County,
                Postcode = warehouse.PostCode,
                Country = warehouse.Country,
                ContactName = warehouse.Contact,
                Telephone = warehouse.TelephoneNo,
                Fax = warehouse.FaxNo,
                Email = warehouse.EmailAddress,
                Website = warehouse.WebAddress
            };

            return addressObj;
        }

        protected override void CustomProcessSerializeError(Location record, System.Exception exception)
        {
            // log additional information
            string logMessage = "Location with name '" + record.Name + "' could not be exported because it contains an invalid character";
            // Names the location so the failing record can be found; the exception itself is not
            // part of the message.
            Parent.Log.Error(logMessage);
        }

    }
}
