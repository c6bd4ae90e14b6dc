/*
 * Loads a list of customer records from InputFile and passes each to
 * CustomerHelper.UploadCustomer, sorting them into succeeded and failed lists. After the
 * connection attempt, the two lists are written to SuccessFile and FailFile whatever the outcome.
 * A failed connection therefore writes two empty files, and an exception leaves only the records
 * handled before it. GetClient builds a Customers client with the base class's binding and
 * credentials, and GetCustomer uses it to look up the first customer matching one field filter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Microsoft.Nav.ServiceReferenceRef;

namespace Quaberia.Microsoft.Nav
{
    [Serializable]
    [TaskAttribute("Import Customers", "Workflow")]
    public class ImportCustomers : NavBase
    {
        [Category("File Settings")]
        [DisplayName("Input File")]
        [Description("The file containg the Company to import.")]
        public QuaberiaObject InputFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Success File")]
        [Description("The file successful imports will be writtin to.")]
        public QuaberiaObject SuccessFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Fail File")]
        [Description("The file failed imports will be writtin to.")]
        public QuaberiaObject FailFile { get; set; }


        /// <summary>
        /// Resource selects the Customers page for the endpoint URL built in GetClient.
        /// </summary>
        public ImportCustomers()
        {
            Name = "Import Customers";
            Resource = "Customers";

            // The input file is supplied by the user rather than given a default name.
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "nav_import_customers_success.xml");
            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "nav_import_customers_fail.xml");
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            //Start at 0
            progress.Update(0);

            //Create the output object
            QuaberiaObject returnObject = new QuaberiaObject(QuaberiaObjectType.FileValue);

            Customers_PortClient client = null;

            //Create our output
            List<Customers> s = new List<Customers>();
            // s holds records UploadCustomer accepted and f those it rejected. A record whose
            // upload throws lands in neither.
            List<Customers> f = new List<Customers>();

            //Authenticate
            if (Connect())
            {
                try
                {
                    // Created inside the try so that a failure here is logged and marks the run as
                    // failed.
                    client = GetClient();

                    List<Customers> orders = SerializeHelper.Deserialize<List<Customers>>(InputFile);

                    //Read the file
                    foreach (Customers customers in orders)
                    {
                        // Each record is uploaded separately, so one rejected customer does not
                        // stop the rest.
                        if (Helpers.CustomerHelper.UploadCustomer(client, customers))
                            s.Add(customers);
                        else
                            f.Add(customers);

                    }

                    //Set success
                    LastResult = Quaberia.Core.Objects.ResultCode.Success;
                }
                catch (Exception ex)
                {
                    // Records already sorted into s and f stay there and are still written below.
                    log.Error(ex);
                    //Set failure
                    LastResult = Quaberia.Core.Objects.ResultCode.Fail;
                }
                finally
                {
                    //Cleanup
                    if (client != null)
                        client.Close();
                }
            }
            else
            {
                log.Error("Unable to connect to Microsoft NAV");
            }

            //Finally
            SerializeHelper.Serialize(SuccessFile, s);
            // These writes run outside the try, so an exception thrown here is not caught by this
            // method.
            SerializeHelper.Serialize(FailFile, f);

            //Complete
            progress.Complete();
            return returnObject;
        }

        /// <summary>
        /// Each call builds a new client for the Customers page URL and applies the credentials.
        /// RunInternal closes the one it gets.
        /// </summary>
        private Quaberia.Microsoft.Nav.ServiceReferenceRef.Customers_PortClient GetClient()
        {
            var ret = new Quaberia.Microsoft.Nav.ServiceReferenceRef.Customers_PortClient(GetBinding(), new System.ServiceModel.EndpointAddress(Company.GetPageUrl(Resource)));
            SetCredentials(ret.ClientCredentials);
            return ret;
        }

        /// <summary>
        /// Filters on field, which defaults to No, with the given criteria and returns the first
        /// match, or null when nothing matches. For example, GetCustomer("C1000") sends No = C1000.
        /// </summary>
        public Quaberia.Microsoft.Nav.ServiceReferenceRef.Customers GetCustomer(string criteria, Quaberia.Microsoft.Nav.ServiceReferenceRef.Customers_Fields field = Quaberia.Microsoft.Nav.ServiceReferenceRef.Customers_Fields.No)
        {
            Quaberia.Microsoft.Nav.ServiceReferenceRef.Customers ret = null;
            var filter = new[] { new Quaberia.Microsoft.Nav.ServiceReferenceRef.Customers_Filter { Field = field, Criteria = criteria } };
            // A set size of 0 returns all matches, and only the first is kept.
            var customers = GetClient().ReadMultiple(filter, null, 0);

            //Take the first match
            if (customers.Length > 0)
                ret = customers[0];

            //Return
            return ret;
        }
    }
}
