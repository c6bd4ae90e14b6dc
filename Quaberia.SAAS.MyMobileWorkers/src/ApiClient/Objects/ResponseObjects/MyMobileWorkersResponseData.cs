/*
 * Groups upload results for categories, customers, items and jobs. Each group has its own
 * failed/successful container, created by the constructor.
 */
namespace Quaberia.SAAS.MyMobileWorkers.ApiClient.Objects.ResponseObjects
{
    public class MyMobileWorkersResponseData
    {
        public MyMobileWorkersResponseData()
        {
            Categories = new CategoryResponses();
            Customers = new CustomerResponses();
            Items = new ItemResponses();
            Jobs = new JobResponses();
        }

        public CategoryResponses Categories{ get; set; }
        public CustomerResponses Customers{ get; set; }
        public ItemResponses Items{ get; set; }
        public JobResponses Jobs { get; set; }

        /// <summary>
        /// These checks test only for null. Each group element is therefore written even when it
        /// holds no results, unless a caller sets that group to null.
        /// </summary>
        public bool ShouldSerializeCategories()
        {
            return Categories != null;
        }

        public bool ShouldSerializeCustomers()
        {
            return Customers != null;
        }

        public bool ShouldSerializeItems()
        {
            return Items != null;
        }

        public bool ShouldSerializeJobs()
        {
            return Jobs != null;
        }
    }
}
