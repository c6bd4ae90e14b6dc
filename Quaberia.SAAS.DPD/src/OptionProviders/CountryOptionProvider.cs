/*
 * Supplies DPD's country list as options: the base class fetches shipping/country, and this class
 * maps each returned country into a row of Code and Name.
 */
using Quaberia.SAAS.DPD.APIClient.Objects;
using Quaberia.SAAS.DPD.APIClient.Objects.ShipmentObjects;
using System.Data;

namespace Quaberia.SAAS.DPD.OptionProviders
{
    using APIClient.Objects;
    using System.Data;

    public class CountryOptionProvider : BaseDPDOptionProvider<Countries>
    {
        public override void AddColumnsToTable(DataTable table)
        {
            table.Columns.Add("Code");
            table.Columns.Add("Name");
        }

        public override void AddRowsToTable(DataTable table, Countries records)
        {
            foreach (CountryInfo consignment in records.DPDCountries)
            {
                // Values follow the column order set above, code first, one row per country.
                table.Rows.Add(consignment.Code, consignment.Name);
            }
        }

        public override string Resource()
        {
            return "shipping/country";
        }
    }
}
