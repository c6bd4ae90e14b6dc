/*
 * Gathers categories, customers, items, jobs, mobile users, routes and invoices into one container
 * for a batch of records. The constructor and Clear both start every list empty. Each
 * ShouldSerialize method leaves its group out of output while the group has no entries.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Quaberia.SAAS.MyMobileWorkers.ApiClient.Objects
{
    public class MyMobileWorkersData
    {
        public MyMobileWorkersData() 
        {
             Categories = new List<Category>();
             Customers = new List<Customer>();
             Items = new List<Item>();
             Jobs = new List<Job>();
             MobileUsers = new List<MobileUser>();
             Routes = new List<Route>();
             Invoices = new List<Invoice>();
         }

         /// <summary>
         /// Clear assigns new lists instead of emptying the existing ones. Any reference a caller
         /// kept to an old list therefore still holds its former contents.
         /// </summary>
         public void Clear()
         {
             Categories = new List<Category>();
             Customers = new List<Customer>();
             Items = new List<Item>();
             Jobs = new List<Job>();
             MobileUsers = new List<MobileUser>();
             Routes = new List<Route>();
             Invoices = new List<Invoice>();
         }

         public List<Category> Categories { get; set; }
         public List<Customer> Customers { get; set; }
         public List<Item> Items { get; set; }
         public List<Job> Jobs { get; set; }
         public List<MobileUser> MobileUsers { get; set; }
         public List<Route> Routes { get; set; }
         public List<Invoice> Invoices { get; set; }

         /// <summary>
         /// These checks read Count without testing for null, and they rely on the constructor or
         /// Clear having set the list. If null is assigned to one of these properties, its check
         /// throws NullReferenceException during serialization.
         /// </summary>
         public bool ShouldSerializeCategories()
         {
             return Categories.Count > 0;
         }

         public bool ShouldSerializeCustomers()
         {
             return Customers.Count > 0;
         }

         public bool ShouldSerializeItems()
         {
             return Items.Count > 0;
         }

         public bool ShouldSerializeJobs()
         {
             return Jobs.Count > 0;
         }

         public bool ShouldSerializeMobileUsers()
         {
             return MobileUsers.Count > 0;
         }

         public bool ShouldSerializeRoutes()
         {
             return Routes.Count > 0;
         }

         /// <summary>
         /// Invoices uses the null-conditional operator instead. A null list gives null &gt; 0,
         /// which is false, so the group is simply skipped.
         /// </summary>
         public bool ShouldSerializeInvoices()
         {
             return Invoices?.Count > 0;
         }
    }
}
