/*
 * Reads a list of inventory records from an XML input file and pushes each record's stock levels
 * to BigCommerce, sorting the records into success and fail files. RunInternal opens all three
 * files, connects, deserialises the whole list, then runs Validate and Update on each record in
 * turn. Update resolves a missing id through LookupIdBySku, sends a PUT with only the supplied
 * levels and uses CheckResponseForErrors to judge the reply. Error messages are stored on each
 * record itself.
 */
namespace Quaberia.Ecommerce.BigCommerce
{
	using System;
	using System.Collections.Generic;
	using System.Collections.Specialized;
	using System.ComponentModel;
	using System.IO;
	using System.Linq;
	using System.Net;
	using System.Xml;
	using System.Xml.Linq;
	using System.Xml.Serialization;
	using System.Xml.XPath;

	using Quaberia.Common.Serialization;
	using Quaberia.Core.Attributes;
	using Quaberia.Core.Extensions;
	using Quaberia.Core.Interfaces;
	using Quaberia.Core.Objects;
	using Quaberia.Ecommerce.BigCommerce.Objects;

	[Serializable]
	[Task(Consts.Tasks.UpdateInventory, "Workflow")]
	[HelpLink(Consts.HelpLink.UpdateInventory)]
	public class UpdateInventory : BcBase
	{
		[Category(Consts.Categories.BigCommerceSettings)]
		[DisplayName("Input File")]
		[Description("The file containing the records you wish to process.")]
		public QuaberiaObject InputFile { get; set; }

		[Category(Consts.Categories.BigCommerceSettings)]
		[DisplayName("Success File")]
		[Description("The file to write successful records to.")]
		public QuaberiaObject SuccessFile { get; set; }

		[Category(Consts.Categories.BigCommerceSettings)]
		[DisplayName("Fail File")]
		[Description("The file to write failed records to.")]
		public QuaberiaObject FailFile { get; set; }

		public UpdateInventory()
		{
			this.Name = Consts.Tasks.UpdateInventory;
			this.InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
			this.SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "big_commerce_import_inventory_updates_success.xml");
			this.FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "big_commerce_import_inventory_updates_fail.xml");
		}

		protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			QuaberiaObject returnObject = new QuaberiaObject();
			progress.Update(0);

			List<Inventory> allInventory;
			List<Inventory> successInventory = new List<Inventory>();
			List<Inventory> failInventory = new List<Inventory>();

			try
			{
				// The output files are opened before Connect, so they are opened even when the
				// connection fails.
				using (Stream fileStream = this.InputFile.OpenRead("Input File"))
				using (Stream successStream = this.SuccessFile.OpenWrite("Success File", false))
				using (Stream failStream = this.FailFile.OpenWrite("Fail File", false))
				{
					if (this.Connect())
					{
						XmlSerializer serializer = new XmlSerializer(typeof(List<Inventory>));
						using (StreamReader reader = new StreamReader(fileStream))
							allInventory = (List<Inventory>)serializer.Deserialize(reader);

						log.Debug("Found " + allInventory.Count + " products in '" + this.InputFile + "'", LogLevelEnum.Task);
						// InCount is set from the file before any update, and each record then
						// adds one to either OutCount or ErrorCount.
						this.InCount = allInventory.Count;

                        foreach (Inventory i in allInventory)
						{
                            if (progress.Cancelled)
							{
								log.Debug("Task cancelled.", LogLevelEnum.Task);

								// On cancel, the records handled so far are still written, and
								// LastResult becomes Cancelled rather than Fail.
								SerializeStreamHelper.Serialize(successStream, successInventory);
								SerializeStreamHelper.Serialize(failStream, failInventory);

								this.LastResult = ResultCode.Cancelled;
								return returnObject;
							}

							// Update runs only for records that pass Validate, so a record with
							// neither sku nor id never reaches the API.
							if (this.Validate(i, log) && this.Update(i, log))
                            {
								successInventory.Add(i);
								this.OutCount++;
							}
							else
							{
								failInventory.Add(i);
								this.ErrorCount++;
							}

							// Progress counts records handled either way: with 4 records and 3
							// done, (3/4)*100 gives 75. An empty list skips the loop, so an
							// InCount of 0 is never divided by.
							progress.Update((int)(((double)(this.OutCount + this.ErrorCount) / (double)this.InCount) * 100));
						}

						progress.Complete();
						SerializeStreamHelper.Serialize(successStream, successInventory);
						SerializeStreamHelper.Serialize(failStream, failInventory);
						// Success is set once the loop ends, even if some or all records failed;
						// those show in ErrorCount and in the fail file.
						this.LastResult = ResultCode.Success;
					}
					else
					{
						progress.Complete();
						this.LastResult = ResultCode.Fail;
					}
				}
			}
			catch (Exception x)
			{
				log.Error(x);
				this.LastResult = ResultCode.Fail;
			}

			return returnObject;
		}

		/// <summary>
		/// Checks both rules before returning, so one record can collect two messages; either rule
		/// failing makes it invalid.
		/// </summary>
		private bool Validate(Inventory inventory, ILog log)
		{
			bool valid = true;
			string error;

			if (string.IsNullOrEmpty(inventory.sku) && string.IsNullOrEmpty(inventory.id))
			{
				error = "A sku or id must be provided";
				log.Error(error);
				inventory.errors.Errors.Add(error);
				valid = false;
			}

			if (string.IsNullOrEmpty(inventory.inventory_level) && string.IsNullOrEmpty(inventory.inventory_warning_level))
			{
				error = "An inventory_level or inventory_warning_level must be provided";
				log.Error(string.Format("Error updating product with {0}: {1}", inventory.GetProductIdentifier(), error));
				inventory.errors.Errors.Add("An inventory_level or inventory_warning_level must be provided");
				valid = false;
			}

			return valid;
		}

		private bool Update(Inventory inventory, ILog log)
		{
			try
			{
				Uri resourceUri;

				// Without an id, the sku is first looked up as an option sku and, only if that
				// finds nothing, as a product sku.
				if (string.IsNullOrEmpty(inventory.id))
				{
					if (!this.LookupIdBySku(inventory, true) && !this.LookupIdBySku(inventory, false))
					{
						string error = "Could not find a product or option with this sku";
						log.Error(string.Format("Error updating product with {0}: {1}", inventory.GetProductIdentifier(), error));
						inventory.errors.Errors.Add(error);
						return false;
					}
				}

				// Options are addressed under their parent product as
				// products/{parent_id}/skus/{id}, plain products as products/{id}. A parent_id
				// found by the option lookup feeds this path.
				if (inventory.IsOption())
					resourceUri = BuildUri(Entity.products, string.Format("{0}/skus/{1}", inventory.parent_id, inventory.id));
				else
					resourceUri = BuildUri(Entity.products, inventory.id);

				HttpWebRequest request = CreateRequest(resourceUri);
				request.Method = "PUT";

				using (Stream requestStream = request.GetRequestStream())
				using (XmlWriter writer = XmlWriter.Create(requestStream))
				{
					writer.WriteStartDocument();

					if (inventory.IsOption())
						writer.WriteStartElement("sku");
					else
						writer.WriteStartElement("product");

					// Only the levels that were supplied are written, so an omitted level is not
					// sent at all.
					if (!string.IsNullOrEmpty(inventory.inventory_level))
						writer.WriteElementString("inventory_level", inventory.inventory_level);

					if (!string.IsNullOrEmpty(inventory.inventory_warning_level))
						writer.WriteElementString("inventory_warning_level", inventory.inventory_warning_level);

					writer.WriteEndElement();
				}

				XDocument xdoc;
				using (WebResponse response = request.GetResponse())
				using (StreamReader reader = new StreamReader(response.GetResponseStream()))
					xdoc = XDocument.Parse(reader.ReadToEnd());

				// True means the reply held no error messages.
				return this.CheckResponseForErrors(xdoc, inventory, log);
			}
			catch (WebException x)
			{
				// Authorisation failures are rethrown so the whole run stops: RunInternal's catch
				// logs the error and sets Fail, and neither list is written.
				if (IsAuthorisationError(x))
					throw x;
				else
				{
                    XDocument errorDoc = null;
                    if (x.Response != null)
                    {
                        try
                        {
                            using (WebResponse response = x.Response)
                            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                                errorDoc = XDocument.Parse(reader.ReadToEnd());
                        }
                        catch (XmlException)
                        {
                            // An error body that is not XML is treated like a missing one, so the
                            // exception message is recorded instead.
                            errorDoc = null;
                        }
                    }

                    // The error response body is checked for API messages; only when it has none,
                    // or there is no readable body, is the exception text recorded instead.
                    if (errorDoc == null || this.CheckResponseForErrors(errorDoc, inventory, log))
						inventory.errors.Errors.Add(x.Message);

                    return false;
                }
			}
			catch (Exception x)
			{
				// Failures other than WebException, such as an XML parse error on the reply, are
				// logged and recorded on the record, and the loop goes on.
				log.Error(x);
				inventory.errors.Errors.Add(x.Message);

				return false;
			}
		}

        /// <summary>
        /// Fills in inventory.id, and for option skus also parent_id, from the first match of a sku
        /// search; productOption picks the skus collection over the products collection. Returns
        /// false on an empty body or no match. Request failures are not caught here and reach
        /// Update's handlers.
        /// </summary>
        private bool LookupIdBySku(Inventory inventory, bool productOption)
        {
			NameValueCollection query = new NameValueCollection();
			query.Add("sku", inventory.sku);

			Uri queryUri;
			if (productOption)
				queryUri = BuildUri(Entity.products, "skus", query);
			else
				queryUri = BuildUri(Entity.products, null, query);

			HttpWebRequest request = CreateRequest(queryUri);
			request.Method = "GET";

			string result = string.Empty;
			using (WebResponse response = request.GetResponse())
			using (StreamReader reader = new StreamReader(response.GetResponseStream()))
			{
				result = reader.ReadToEnd();
			}
            
			if (!string.IsNullOrEmpty(result))
            {
                XDocument resultXml = XDocument.Parse(result);
				XElement productIdNode;

				if (productOption)
                {
                    productIdNode = resultXml.XPathSelectElement("/skus/sku/id");
                    XElement productParentIdNode = resultXml.XPathSelectElement("/skus/sku/product_id");
                    // An option match without product_id counts as not found, because the option
                    // cannot be addressed without its parent.
                    if (productParentIdNode != null)
                        inventory.parent_id = productParentIdNode.Value;
                    else
                        return false;
                }
                else
                {
                    productIdNode = resultXml.XPathSelectElement("/products/product/id");
                }

                if (productIdNode != null)
                {
                    inventory.id = productIdNode.Value;
                    return true;
                }
                else
                    return false;
            }
            else
                return false;
        }

        private bool CheckResponseForErrors(XDocument responseXml, Inventory inventory, ILog log)
        {
            // The path matches error messages at any depth, so it works on both normal replies and
            // error bodies.
            IEnumerable<XElement> errorNodes = responseXml.XPathSelectElements("//errors/error/message");
            if (errorNodes.Count() > 0)
            {
                foreach (var e in errorNodes)
                {
                    log.Error(string.Format("Error updating product with {0}: {1}", inventory.GetProductIdentifier(), e.Value));
                    inventory.errors.Errors.Add(e.Value);
                }

                return false;
            }

            return true;
        }
    }
}
