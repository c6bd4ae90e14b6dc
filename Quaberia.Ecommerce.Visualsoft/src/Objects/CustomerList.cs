/*
 * Adapts the CUSTOMERS list to IVisualsoftList; Records gets and sets that same list.
 */
using System.Collections.Generic;
using Quaberia.Ecommerce.Visualsoft.Interfaces;

namespace Quaberia.Ecommerce.Visualsoft.Objects
{
    public class CustomerList : IVisualsoftList<Customer>
    {
        public List<Customer> CUSTOMERS { get; set; }
        public List<Customer> Records { get => CUSTOMERS; set => CUSTOMERS = value; }
    }
}
