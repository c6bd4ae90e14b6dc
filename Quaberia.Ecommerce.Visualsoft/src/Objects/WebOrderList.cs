/*
 * Holds a list of WebOrder entries and exposes it through Records for IVisualsoftList. Both
 * properties read and write the same list.
 */
using System.Collections.Generic;
using Quaberia.Ecommerce.Visualsoft.Interfaces;

namespace Quaberia.Ecommerce.Visualsoft.Objects
{
    public class WebOrderList : IVisualsoftList<WebOrder>
    {
        public List<WebOrder> WEB_ORDERS { get; set; }

        public List<WebOrder> Records
        {
            get => WEB_ORDERS;
            set => WEB_ORDERS = value;
        }
    }
}
