/*
 * Customer record with its default group, shop and contact details, plus an associations object
 * that the constructor creates so linked addresses and groups can be added immediately.
 */
using System;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects.Associations;

namespace Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects
{
    public class Customer : BaseObject
    {
        public Customer()
        {
            this.associations = new AssociationsCustomer();
        }

        public Nullable<long> id_default_group { get; set; }
        public Nullable<long> id_shop { get; set; }
        public string company { get; set; }
        public string firstname { get; set; }
        public string lastname { get; set; }
        public string note { get; set; }
        public string website { get; set; }
        public string email { get; set; }
        /// <summary>
        /// active and is_guest are ints rather than bools and default to 0.
        /// </summary>
        public int active { get; set; }
        public string passwd { get; set; }
        public int is_guest { get; set; }
        public AssociationsCustomer associations { get; set; }        
    }
}
