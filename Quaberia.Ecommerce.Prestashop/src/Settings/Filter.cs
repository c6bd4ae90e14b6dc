/*
 * Export filter for the Prestashop settings, adding nothing to Variable.
 */
namespace Quaberia.Ecommerce.Prestashop.Settings
{
    public class Filter : Quaberia.Core.Objects.Variable
    {
        public Filter() { }
    }
}
