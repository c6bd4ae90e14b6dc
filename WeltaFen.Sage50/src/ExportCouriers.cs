/*
 * Exports couriers from Sage 50 through the SDO courier data object rather than an ODBC query.
 * Open creates that object and opens it read-only. Open must run before Count, Read or
 * ProcessRecord, because they all use the object. Read moves it to a record, the field reads that
 * follow take their values from that record, and Close releases the object.
 */
using System;
using SageDataObject120;
using WeltaFen.Objects;
using WeltaFen.Sage50.Helpers;

namespace WeltaFen.Sage50
{
    [Serializable]
    [Quaberia.Core.Attributes.Task("Export Couriers", "Workflow")]
    [Quaberia.Core.Attributes.HelpLink("sage-50-uk/export-couriers.html")]
    public class ExportCouriers : BaseSdoExportTask<Courier>
    {
        #region Private Members

        /// <summary>
        /// Assigned only in Open, so it stays null until Open has run.
        /// </summary>
        private CourierWWWData        _courierData;

        #endregion

        #region Constructors

        public ExportCouriers()
            : base("Couriers", "couriers")
        {
            Name = "Export Couriers";
        }

        #endregion

        #region Methods

        protected override void Open()
        {
            _courierData = (CourierWWWData) Company.Workspace.CreateObject("CourierWWWData");
            _courierData.Open(SageDataObject120.OpenMode.READ);
        }

        protected override void Close()
        {
            // The null check lets Close run even when Open never assigned the object, for example
            // if CreateObject threw.
            if (_courierData != null)
                _courierData.Close();
        }

        protected override int Count()
        {
            return _courierData.Count();
        }

        protected override void Read(int recordNo)
        {
            _courierData.Read(recordNo);
        }

        protected override string GetUniqueId(int recordNo)
        {
            // The record number serves as the unique id, so record 7 gives "7".
            return recordNo.ToString();
        }

        protected override DateTime GetModifiedDate()
        {
            // A missing date becomes DateTime.MinValue through GetValueOrDefault.
            return _courierData.Fields.GetNullableDateTime("RECORD_MODIFY_DATE").GetValueOrDefault();
        }

        protected override Courier ProcessRecord(int recordNo)
        {
            var name = _courierData.Fields.GetString("NAME");

            // A record with no name gives null instead of a Courier.
            if (!string.IsNullOrEmpty(name))
            {
                return new Courier
                {
                    Number = recordNo,
                    Name = name,
                    Website = _courierData.Fields.GetString("WWW"),
                    TrackingUrl = _courierData.Fields.GetString("SEARCH")
                };
            }

            return null;
        }

        #endregion
    }
}
