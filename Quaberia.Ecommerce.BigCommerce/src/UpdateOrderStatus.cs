/*
 * Reads orders from an XML input file and sets each order's status on BigCommerce to NotifyStage,
 * writing the orders that succeeded and failed to separate files. RunInternal connects and hands
 * off to UpdateOrders, which sends one PUT per order element and copies that element into the
 * success or fail document. LogError is the single path for a failed order: it counts the order,
 * logs it and stores it with an error element attached. The documents are saved only when the loop
 * completes.
 */
namespace Quaberia.Ecommerce.BigCommerce
{
	using System;
	using System.Collections.Specialized;
	using System.ComponentModel;
	using System.Linq;
	using System.Xml;
	using System.Xml.Linq;
	using System.Xml.Serialization;
	using System.Xml.XPath;
	using System.Net;
	using System.IO;

	using Quaberia.Core.Attributes;
	using Quaberia.Core.Extensions;
	using Quaberia.Core.Interfaces;
	using Quaberia.Core.Objects;

	[Serializable]
	[Task(Consts.Tasks.UpdateOrderStatus, "Workflow")]
	[HelpLink(Consts.HelpLink.UpdateOrderStatus)]
	public class UpdateOrderStatus : BcBase
	{
		[Category(Consts.Categories.BigCommerceSettings)]
		[DisplayName("Fail File")]
		[Description("The file to write failed records to.")]
		public QuaberiaObject FailFile { get; set; }

		[Category(Consts.Categories.BigCommerceSettings)]
		[DisplayName("Input File")]
		[Description("The file containing the records you wish to process.")]
		public QuaberiaObject InputFile { get; set; }

		[Category(Consts.Categories.BigCommerceSettings)]
		[DisplayName("Success File")]
		[Description("The file to write successful records to.")]
		public QuaberiaObject SuccessFile { get; set; }

		[Category("Import Settings")]
		[DisplayName(Consts.Settings.NotifyStage)]
		[Description(Consts.Settings.NotifyStageDescription)]
		public NotifyStatus NotifyStage { get; set; }

		public UpdateOrderStatus()
		{
			this.Name = Consts.Tasks.UpdateOrderStatus;
			this.FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "big_commerce_import_order_status_updates_fail.xml");
			this.InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
			this.SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "big_commerce_import_order_status_updates_success.xml");
			this.NotifyStage = NotifyStatus.Completed;
		}

		protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			QuaberiaObject returnObject = new QuaberiaObject();

			try
			{
				// Any exception escaping UpdateOrders, such as one from opening the files or
				// reading malformed input, is logged here and sets Fail.
				if (this.Connect())
                {
                    returnObject = UpdateOrders(progress, log);
                }
				else
				{
					progress.Complete();
					this.LastResult = ResultCode.Fail;
				}
			}
			catch (Exception x)
			{
				log.Error(x);
				this.LastResult = ResultCode.Fail;
			}

			return returnObject;
		}

        private QuaberiaObject UpdateOrders(IProgress progress, ILog log)
        {
            progress.Update(0);

            QuaberiaObject returnFile = new QuaberiaObject();
            HttpWebRequest request;
            using (Stream fileStream = this.InputFile.OpenRead("Input File"))
            using (Stream successStream = this.SuccessFile.OpenWrite("Success File", false))
            using (Stream failStream = this.FailFile.OpenWrite("Fail File", false))
            {
                XDocument failed = new XDocument(new XElement("orders"));
                XDocument success = new XDocument(new XElement("orders"));

                XPathDocument doc = new XPathDocument(fileStream);
                XPathNavigator nav = doc.CreateNavigator();
                // Selects order elements under a root orders element; any other root yields no
                // orders and an empty run.
                XPathNodeIterator orderIterator = nav.Select("orders/order");

                log.Debug(string.Format("Found {0} orders in '{1}'", orderIterator.Count, this.InputFile), LogLevelEnum.Task);
                this.InCount = orderIterator.Count;

                NameValueCollection dummyQuery = new NameValueCollection();
                
                // Declared outside the loop so the catch blocks can name the order being
                // processed.
                string id = string.Empty;

                while (orderIterator.MoveNext())
                {
                    try
                    {
                        if (progress.Cancelled)
                        {
                            log.Debug("Task cancelled.", LogLevelEnum.Task);
                            // Cancelling returns at once: neither document is saved to its stream,
                            // and LastResult is not changed here.
                            return returnFile;
                        }
                        
                        XPathNavigator idNode = orderIterator.Current.SelectSingleNode("id");

                        if (idNode != null)
                        {
                            id = idNode.Value;
                            // ApiUrl is joined directly to orders/, so it must end in a slash;
                            // FORMAT and an empty query string follow the id.
                            request = (HttpWebRequest)HttpWebRequest.Create(
                                new Uri(string.Format("{0}orders/{1}{2}{3}", Connection.ApiUrl, idNode.Value, FORMAT, this.ToQueryString(dummyQuery))));

                            request.Headers.Add("Authorization: Basic " + EncodeTo64(Connection.Username + ":" + Connection.ApiToken));
                            request.UserAgent = "Quaberia";

                            request.Method = "PUT";
                            request.ContentType = "application/xml";

                            using (Stream requestStream = request.GetRequestStream())
                            using (XmlWriter writer = XmlWriter.Create(requestStream))
                            {
                                // The body is an order element holding only status_id, set to the
                                // numeric value of NotifyStage; a number needs no escaping.
                                XDocument.Parse("<order><status_id>" + (int)this.NotifyStage + "</status_id></order>").WriteTo(writer);
                            }

                            // The response is disposed unread; reaching this point without an
                            // exception is what counts as success.
                            using (WebResponse response = request.GetResponse()) { }

                            this.OutCount++;
                            // CurrentPosition is 1-based after MoveNext, so the second of four
                            // orders reports 50. Progress moves only on success.
                            progress.Update((int)(((double)orderIterator.CurrentPosition / (double)this.InCount) * 100));

                            success.Root.Add(XDocument.Parse(orderIterator.Current.OuterXml).Root);
                        }
                        else
                        {
                            // A missing id is reported by the order's position, since there is no
                            // id to name.
                            LogError(log, string.Format("There is no id on order {0}", orderIterator.CurrentPosition), orderIterator, nav, failed);
                        }
                    }
                    catch (WebException x)
                    {
                        // Bad credentials would fail every order, so the run stops here and
                        // returns without saving either document.
                        if (IsAuthorisationError(x))
                        {
                            log.Error("Failed to log in to BigCommerce. Please check your login details.");
                            this.LastResult = ResultCode.Fail;
                            return returnFile;
                        }

                        LogError(log, string.Format("Failed to update the status on order ID {0}: {1}.", id, x.Message), orderIterator, nav, failed);
                    }
                    catch (Exception x)
                    {
                        // Any other failure is recorded against this order, and the loop moves on.
                        LogError(log, string.Format("Failed to update the status on order ID {0}: {1}.", id, x.Message), orderIterator, nav, failed);
                    }
                    
                }

                // Both documents are saved only here, after every order has been tried.
                failed.Save(failStream);
                success.Save(successStream);

                returnFile = this.SuccessFile.ToTaskReturnFile();
            }

            // Success is set even when some or all orders failed; failures show in ErrorCount and
            // in the fail file. These steps run after the using block has closed the streams.
            this.LastResult = ResultCode.Success;
            progress.Complete();

            return returnFile;
        }

        /// <summary>
        /// Copies the current order, appends an error element carrying the message, and adds the
        /// copy to failed, so the input order itself is left unchanged.
        /// </summary>
        private void LogError(ILog log, string error, XPathNodeIterator xmlIterator, XPathNavigator xNav, XDocument failed)
        {
            this.ErrorCount++;
            log.Error(error);

            XDocument currentOrder = XDocument.Parse(xmlIterator.Current.OuterXml);
            // The message is added as element text, so markup characters in it are escaped.
            XDocument errorNode = new XDocument(new XElement("error", error));
            currentOrder.Root.Add(errorNode.Root);
            failed.Root.Add(currentOrder.Root);
        }
    }
}
