/*
 * Fills a two-column option table, Id and State, with every order state the given site returns,
 * taking each state's name in English from its per-language list.
 */
using System.Data;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Factories;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Helpers;

namespace Quaberia.Ecommerce.Prestashop.OptionProviders
{
    public class OrderStateOptionProvider : BaseOptionProvider
    {
        protected override void AddColumns(DataTable table)
        {
            table.Columns.Add("Id");			
			table.Columns.Add("State");
			
        }

        /// <summary>
        /// Creates a new factory on each call. The object array must keep the Id-then-State order
        /// set up in AddColumns, because DataTable.Rows.Add matches values to columns by position.
        /// </summary>
        protected override void AddRows(Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects.Site site, DataTable table)
        {
            var orderStateFactory = new OrderStateFactory(site);

            foreach (var orderState in orderStateFactory.GetAll())
            {
                var state = PrestashopHelper.GetEnglishValueFromLanguages(orderState.name);
                table.Rows.Add(
                    new object[]
                    {
                        orderState.id,                          
                        state,
                    }
                );
            }
        }
    }
}
