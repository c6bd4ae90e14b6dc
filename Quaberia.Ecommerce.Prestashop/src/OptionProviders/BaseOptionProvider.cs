/*
 * Builds the option table a settings editor shows: the site connection is tested first, then a
 * subclass adds the columns and fills the rows. If the test fails, the message it returned is
 * thrown as an exception and no table is made.
 */
using System;
using System.Data;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Log;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects;

namespace Quaberia.Ecommerce.Prestashop.OptionProviders
{
    public abstract class BaseOptionProvider : IDynamicOptionProvider<Site>
    {
        public DataTable GetOptions(Site connection)
        {
            using(new LogService())
            {
                var msg = string.Empty;
                
                if (connection.TestConnection(out msg))
                {
                    var output = new DataTable();

                    // Columns are added before AddRows fills the table.
                    AddColumns(output);
                    AddRows(connection, output);

                    return output;
                }

                throw new Exception(msg);
            }
        }

        protected abstract void AddColumns(DataTable table);
        
        protected abstract void AddRows(Site site, DataTable table);
    }
}
