using SageDataObject120;
using System;
using System.Collections.Generic;
using System.Linq;

namespace WeltaFen.Sage50.Helpers
{
    /// <summary>
    /// Caches couriers per instance on first use, so couriers added in Sage after the first lookup
    /// are not seen until a new CourierHelper is created.
    /// </summary>
    public class CourierHelper
    {
        /// <summary>
        /// cache of courier numbers and names
        /// </summary>
        List<(short Number, string Name)> _couriers;

        /// <summary>
        /// load the cache if it has not already been loaded
        /// </summary>
        /// <param name="ws"></param>
        void LoadCouriers(WorkSpace ws)
        {
            // has the cache of courier details already been loaded?
            if (_couriers == null)
            {
                // create a new cache for the couriers
                _couriers = new List<(short Number, string Name)>();

                // open courier file
                var courierData = (CourierWWWData)ws.CreateObject("CourierWWWData");
                // The file is opened read-only and closed in the finally block, so the close still
                // runs if a read or the count throws part way through.
                courierData.Open(OpenMode.Read);
                try
                {
                    // scan all records in the file
                    for (short record = 1; record <= courierData.Count(); ++record)
                    {
                        // if the courier record was read successfully ...
                        if (courierData.Read(record))
                        {
                            // add courier number and name to the list
                            _couriers.Add((record, courierData.Fields.GetString("NAME")));
                        }
                    }
                }
                finally
                {
                    // Records that fail to read are skipped, so courier numbers in the cache can
                    // have gaps; the record number is kept as the courier number.
                    courierData.Close();
                }
            }
        }

        /// <summary>
        /// get the name of a courier by number
        /// </summary>
        /// <param name="ws"></param>
        /// <param name="number"></param>
        /// <returns></returns>
        public string GetCourierNameByNumber(WorkSpace ws, short number)
        {
            // make sure the cache is loaded
            LoadCouriers(ws);

            // return courier name if we have it
            return _couriers.Any(c => c.Number == number) ? _couriers.First(c => c.Number == number).Name : null;
        }
        /// <summary>
        /// get courier number from courier name.
        /// </summary>
        /// <param name="ws"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public short? GetCourierNumberByName(WorkSpace ws, string name)
        {
            // make sure the cache is loaded
            LoadCouriers(ws);

            // return courier number if we found an exact match
            if (_couriers.Any(c => c.Name == name))
            {
                // An exact, case-sensitive match wins first, so of two names differing only by
                // trailing spaces the one given verbatim is chosen.
                return _couriers.First(c => c.Name == name).Number;
            }
            // otherwise would we find one after trimming the name HAS to here as Sage allows couriers with the same name so long as one is appended with whitespace.
            else if (_couriers.Any(c => string.Equals(c.Name.Trim(), name.Trim(), StringComparison.OrdinalIgnoreCase)))
            {
                // Fallback compares trimmed names ignoring case and returns the first in record
                // order, so "DHL " and "dhl" both resolve to the lowest-numbered such courier.
                return _couriers.First(c => c.Name.Trim().ToLower() == name.Trim().ToLower()).Number;
            }
            // otherwise return null because we just haven't got a matching courier
            return null;
        }

        /// <summary>
        /// verify and optionally (if all is well) set the courier field from a courier number or a courier name
        /// </summary>
        /// <param name="ws"></param>
        /// <param name="fields"></param>
        /// <param name="fieldName"></param>
        /// <param name="courierNumber"></param>
        /// <param name="courierName"></param>
        /// <param name="error"></param>
        /// <returns></returns>
        public bool SetCourierField(WorkSpace ws, Fields fields, string fieldName, short? courierNumber, string courierName, out string error)
        {
            // only do something if we were given a courier number OR a courier name
            if (courierNumber.HasValue)
            {
                // verify courier number is sensible
                if ((int?)courierNumber > 0 && (int?)courierNumber < 100)
                {
                    // set the courier number
                    fields.SetField(fieldName, courierNumber);

                    // return with no error
                    error = null;
                    // A number in range is written without checking that a courier with that
                    // number exists in the cache.
                    return true;
                }
                else
                {
                    // set the relevant outputs
                    error = string.Format("The courier number '{0}' is not valid, expected a number in the range 1 to 99.", courierNumber);

                    // return saying an error occured
                    return false;
                }
            }
            else if (!string.IsNullOrEmpty(courierName))
            {
                // attempt to find the courier by name
                courierNumber = GetCourierNumberByName(ws, courierName);

                // if the courier is found ...
                if (courierNumber.HasValue)
                {
                    // set the record field
                    fields.SetField(fieldName, courierNumber);

                    // set the outputs
                    error = null;

                    // return saying the courier was found
                    return true;
                }
                else
                {
                    // set the relevant outputs
                    error = "There is no courier in Sage with the name '" + courierName + "'.";

                    // return saying an error occured
                    return false;
                }
            }

            // to have got this far, must mean we have no courier number nor courier name
            error = null;

            // return saying no error occured, just nothing to do here either
            return true;
        }
    }
}
