/*
 * Moves XML records between local files and a BigCommerce store's REST API for a workflow task.
 * Get first asks for a record count, then fetches each page. It replaces every "link" element with
 * the document that link points to, merges the pages under one root, and saves the result to an
 * output file. Put, Post and Upsert read records from an input XML file and send each one as its
 * own PUT or POST. Server replies go to a success file, and failed records go to a fail file along
 * with their errors. Every request reads the Connection field, so Connect (or
 * GetCredentialsFromWorkflow) must run first; Get also shares paging and progress state with its
 * helpers through fields.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Xml.XPath;
using Quaberia.Common;
using Quaberia.Core;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;



#endregion

namespace Quaberia.Ecommerce.BigCommerce {
	/// <summary>
	/// Base for BigCommerce tasks. It is serialised with the workflow, so the runtime state below
	/// is marked NonSerialized and XmlIgnore and has to be rebuilt on each run.
	/// </summary>
	[Serializable]
	public abstract class BcBase : Core.Task, ILicense, IConvertableConnectionTask<BcConnection> {
		#region Consts
		/// <summary>
		/// Sent as "limit" on page and detail requests, and also used as the divisor in
		/// GetNumPages, so changing it changes both the request size and the page count.
		/// </summary>
		protected const int RESULTS_PER_PAGE = 250;
		/// <summary>
		/// Suffix that asks for XML. It is appended after the entity in Get, BuildUri and Upsert's
		/// update URLs, but not in the count, PutOrPost, insert or lookup URLs.
		/// </summary>
		protected const string FORMAT = ".xml";
		#endregion

		#region NonSerialized Private Fields

		/// <summary>
		/// Set by GetNumPages during Get and read by UpdateMinorProgress to scale link progress
		/// down to one page's share.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		private int Pages;

		/// <summary>
		/// Null until Connect or GetCredentialsFromWorkflow assigns it. Every request builder reads
		/// its ApiUrl, Username and ApiToken, so calling any of them earlier throws a
		/// NullReferenceException.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		protected BcConnection Connection;

		[NonSerialized]
		[XmlIgnore]
		private IProgress Progress;

		/// <summary>
		/// Percentage reached after the last completed page in Get; UpdateMinorProgress adds to it
		/// while a page's links are fetched.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		private int MajorProgress;

		#endregion

		#region Public Properties

		[Category("Big Commerce Settings")]
		[DisplayName("Connection")]
		[Description("The connection to use when utilising this connector.")]
		[Editor(typeof(ConnectionTypeEditor<BcConnection>), typeof(UITypeEditor))]
		public ConnectionPointer<BcConnection> ConnectionPointer { get; set; }

		#endregion

		#region Constructors

		public BcBase() {
			// Ensures a new task has a non-null pointer for the property editor and for Connect.
			ConnectionPointer = new ConnectionPointer<BcConnection>();
		}

		#endregion

		#region Public Methods
	
		/// <summary>
		/// Returns the output file's task object on success, including the no-data case. On cancel
		/// or a WebException it returns an empty QuaberiaObject; other exceptions are not caught
		/// here and reach the caller.
		/// </summary>
		public QuaberiaObject Get(Entity entity, QuaberiaObject outputFile, DateTime modifiedSince, NameValueCollection query, IProgress progress, ILog log) {
			Progress = progress;
			MajorProgress = 0;
			Progress.Update(MajorProgress);
			InCount = 0;
			QuaberiaObject result = new QuaberiaObject();
			XDocument xDocument = new XDocument();
			try {
				// Write the XML to the file
				using (Stream fileStream = outputFile.OpenWrite()) {
					//
					// Figure out how many pages we need to iterate through. This means one initial HTTP request, but
					// performing this step at the start of the export allows us to show a progress, and know when we're done.
					//
					Pages = GetNumPages(entity, modifiedSince, query);

					// A zero count fetches no pages, and the file gets just an empty root named
					// after the entity, such as <products/>.
					if (Pages == 0) {
						log.Debug("The request returned no results", LogLevelEnum.Task);
						xDocument = XDocument.Parse(string.Format("<{0}/>", entity));
						xDocument.Save(fileStream);
						LastResult = ResultCode.SuccessNoData;
						return outputFile.ToTaskReturnFile();
					}
				
					// Now we know how many pages to process, add the page size to the query params and start processing!
					query.Add("limit", RESULTS_PER_PAGE.ToString());
					// Pages are numbered from 1, so index runs from 1 to Pages inclusive.
					for (int index = 1; index <= Pages; index++) {
						// Checked before each page request. Returning here skips saving the merged
						// document and skips the progress.Complete call below.
						if (progress.Cancelled) {
							progress.Cancel();
							LastResult = ResultCode.Cancelled;
							return result;
						}
						// Because "limit" was just added, ToQueryString always produces a leading
						// "?", so "&page=" joins correctly, for example ApiUrl followed by
						// "products.xml?limit=250&page=2".
						Uri uri = new Uri(string.Format("{0}{1}{2}{3}&page={4}", Connection.ApiUrl, entity, FORMAT, this.ToQueryString(query), index));
						HttpWebRequest request = CreateRequest(uri);
						// DateTime.MinValue means no filter. Otherwise the If-Modified-Since
						// header is sent, and a 304 reply surfaces as a WebException caught below.
						if (!modifiedSince.Equals(DateTime.MinValue)) {
							request.IfModifiedSince = modifiedSince;
						}

						log.Debug("Exporting page " + index + " of " + Pages + " from '" + Connection.ApiUrl + "'", LogLevelEnum.Task);
						XDocument pageData;
						using (WebResponse webResponse = request.GetResponse()) {
							using (StreamReader streamReader = new StreamReader(webResponse.GetResponseStream())) {
								// Each page's linked sub-resources are inlined before the page is
								// merged.
								pageData = GetDetails(streamReader.ReadToEnd());
							}
						}

						// The first page's document becomes the result and keeps its root; later
						// pages add only their root's children, so the file ends up with a single
						// root.
						if (xDocument.Root == null) {
							xDocument = new XDocument(pageData);
						}
						else {
							xDocument.Root.Add(pageData.Root.Elements());
						}

						// Progress after a whole page, e.g. page 3 of 4 gives 75.
						MajorProgress = (int)((((double)index / (double)Pages)) * 100);
						Progress.Update(MajorProgress);

						log.Debug("Page " + index + " of " + Pages + " exported successfully", LogLevelEnum.Task);
					}
					// Now we've processed all of the pages, save the XDocument
					xDocument.Save(fileStream);
					// Counts the top-level records under the merged root; InCount mirrors it
					// because an export reads and writes the same records.
					OutCount = xDocument.Root.Elements().Count();
					InCount = OutCount;
				}
				result = outputFile.ToTaskReturnFile();
				LastResult = ResultCode.Success;
			}
			catch (WebException we) {
				// On a 401, HandleException also clears the stored API token.
				log.Error(this.HandleException(we));
				LastResult = ResultCode.Fail;
			}
			// Reached after success or a WebException, but not after the cancel or no-data returns
			// above.
			progress.Complete();

			return result;
		}

		/// <summary>
		/// Parses one page, then for every link element fetches its href and appends that
		/// document's root children to the link's parent. A fetch or parse failure replaces the
		/// link with empty text, so the record stays but lacks that detail, and the page itself
		/// never fails because of a link.
		/// </summary>
		private XDocument GetDetails(string response) {
			XDocument pageData = XDocument.Parse(response);

			// Get a list of all the "link" elements in the result that point to extra detail.
			IEnumerable<XElement> links = pageData.XPathSelectElements("//link").ToList();
			for (int key = 0; key < links.Count(); key++) {
				XElement element = links.ElementAt(key);
				string url = element.Attribute("href").Value;

				try {
					// Download the detail and store in the detail file
					XDocument detailFile = this.GetDetail(url);
					XElement parent = element.Parent;
					// Detail elements are added at the end of the parent, after its existing
					// children.
					parent.Add(detailFile.Root.Elements().ToArray());

					// Now that we've got the detail, remove the "link" element
					element.Remove();
				}
				catch (Exception) {
					element.ReplaceWith("");
				}

				// e.g. finishing link 3 of 4 reports 75 as the page's own percentage.
				this.UpdateMinorProgress((int)(((key + 1) / (double)links.Count()) * 100));
			}

			return pageData;
		}

		/// <summary>
		/// Uses WebClient with the same Basic auth and User-Agent as CreateRequest, and appends
		/// "?limit=250" to the href. HTTP errors and malformed XML throw, and GetDetails catches
		/// both.
		/// </summary>
		protected XDocument GetDetail(string href) {
			Uri uri = new Uri(href + "?limit=" + RESULTS_PER_PAGE);
			XDocument pageData = XDocument.Parse(new WebClient {
				Encoding = RunTime.DefaultEncoding,
				Headers = {
					"Authorization: Basic " + EncodeTo64(Connection.Username + ":" + Connection.ApiToken),
					"User-Agent: Quaberia"
				}
			}.DownloadString(uri));

			return pageData;
		}

		private void UpdateMinorProgress(int minorProgress) {
			// Scales a 0 to 100 page value down to one page's share. With 4 pages, after page 1
			// (25) and with half of page 2's links done, it reports 25 + 50/4 = 37.
			Progress.Update(MajorProgress + (int)((minorProgress / (double)Pages)));
		}

		/// <summary>
		/// Makes one count request with the same query and modified-since filter as the export. A
		/// WebException here, including a 304, goes to Get's catch.
		/// </summary>
		private int GetNumPages(Entity entity, DateTime modifiedSince, NameValueCollection query) {

			int numResults = 0;
			string xPath = string.Empty;

			// The count URL has no ".xml" and no "limit", because Get adds the limit only after
			// this call.
			Uri uri = new Uri(string.Format("{0}{1}/count{2}", Connection.ApiUrl, entity, ToQueryString(query)));
			HttpWebRequest request = CreateRequest(uri);
			if (!modifiedSince.Equals(DateTime.MinValue)) {
				request.IfModifiedSince = modifiedSince;
			}
			XDocument resultData;
			using (WebResponse webResponse = request.GetResponse()) {
				using (StreamReader streamReader = new StreamReader(webResponse.GetResponseStream())) {
					resultData = XDocument.Parse(streamReader.ReadToEnd());
				}
			}

			// The "Order Count by Status" GET requests actually contain all of the data about all the orders in an XML format
			// that does not include a "count" easily.
			if (resultData.XPathSelectElement("orders/statuses/statuses") != null) {
				
				// If a particular status has been specified, we can get an accurate count for that status.
				if (!string.IsNullOrEmpty(query["status_id"])) {
					// Takes the count of the status whose id child equals status_id.
					xPath = "orders/statuses/statuses[id=" + query["status_id"] + "]/count";
					numResults = Convert.ToInt32(resultData.XPathSelectElement(xPath).Value);
				}
				else {
					// If no status has been selected, we need to find all of the "count" elements and add them up. Hence,
					// we need to use the seemingly wrong XPath syntax "sum(...)" to evaluate the XPath expression and then convert it.
					xPath = "sum(orders/statuses/statuses/count)";
					// XPathEvaluate returns a double for sum(), so counts of 3 and 5 give 8.0,
					// which converts to 8.
					numResults = Convert.ToInt32(resultData.XPathEvaluate(xPath));
				}
			}
			// Other GET count requests actually contain a "count" element under the root node. This is the same as the Big Commerce URL
			// for this API call.
			else {
				// Single requires exactly one count element in the response and throws
				// InvalidOperationException otherwise. A value that fails to parse leaves
				// numResults at 0, which then reads as no data.
				XElement countNode = resultData.Descendants("count").Single();
				if (countNode != null) {
					Int32.TryParse(countNode.Value, out numResults);
				}
			}

			// if no results were returned from the first request, we're done
			if (numResults == 0) {
				// Otherwise the return below rounds up: 501 results give (501 + 249) / 250 = 3
				// pages, and 250 results give 1.
				return 0;
			}

			// We can calculate the number of pages we need to request; this is the number of results divded by the
			// max results we request per page.
			return (numResults + RESULTS_PER_PAGE - 1) / RESULTS_PER_PAGE;
		}

		private void GetCredentialsFromWorkflow() {
			// Builds the connection from the BIG_COMMERCE.* workflow variables instead of the
			// ConnectionPointer; SaveCredentialsToWorkflow writes the same three keys back.
			Connection = new BcConnection();
			Connection.Username = Parent.Variables.Search("BIG_COMMERCE.Username");
			Connection.ApiToken = Parent.Variables.Search("BIG_COMMERCE.ApiToken");
			Connection.ApiUrl = Parent.Variables.Search("BIG_COMMERCE.ApiUrl");
		}

		private void SaveCredentialsToWorkflow() {
			Parent.Variables.Upsert("BIG_COMMERCE.Username", Connection.Username, false);
			// The token is the only key passed true, and it is the variable HandleException
			// deletes on a 401.
			Parent.Variables.Upsert("BIG_COMMERCE.ApiToken", Connection.ApiToken, true);
			Parent.Variables.Upsert("BIG_COMMERCE.ApiUrl", Connection.ApiUrl, false);
		}

		public QuaberiaObject Put(Entity entity, string inputFile, string successFile, string failFile, IProgress progress, ILog log) {
			// PUT targets each record's id, so every record needs an id child.
			return this.PutOrPost(entity, inputFile, successFile, failFile, progress, log, true);
		}

		public QuaberiaObject Post(Entity entity, string inputFile, string successFile, string failFile, IProgress progress, ILog log) {
			return this.PutOrPost(entity, inputFile, successFile, failFile, progress, log, false);
		}

		/// <summary>
		/// Sends each record in inputFile as its own request. Replies stream into successFile and
		/// failed records into failFile, both rooted at the entity name. A per-record failure is
		/// logged and counted and the loop continues; only a 401 or a cancel stops early. The
		/// returned object wraps successFile on every path.
		/// </summary>
		public QuaberiaObject PutOrPost(Entity entity, string inputFile, string successFile, string failFile, IProgress progress, ILog log, bool update) {
			progress.Update(0);

			QuaberiaObject result = new QuaberiaObject(successFile);
			XPathDocument xPathDocument = new XPathDocument(inputFile);
			XPathNavigator xPathNavigator = xPathDocument.CreateNavigator();
			HttpWebRequest request;
			// The singular element name is the entity minus its last character, so "products"
			// becomes "product" and records are read from "products/product".
			string singleEntity = entity.ToString().Substring(0, entity.ToString().Length - 1);
			XPathNodeIterator allRecords = xPathNavigator.Select(entity + "/" + singleEntity);
			log.Debug("Found " + allRecords.Count + " " + entity + " in '" + inputFile + "'", LogLevelEnum.Task);

			// InCount is the number of records found. OutCount and ErrorCount are incremented per
			// record below and are not reset here.
			InCount = allRecords.Count;
		
			using (FileStream successFileStream = new FileStream(successFile, FileMode.Create)) {
				using (XmlWriter success = XmlWriter.Create(successFileStream)) {
					using (FileStream failFileStream = new FileStream(failFile, FileMode.Create)) {
						using (XmlWriter fail = XmlWriter.Create(failFileStream)) {

							// create files with root tags
							success.WriteStartDocument();
							success.WriteStartElement(entity.ToString());

							fail.WriteStartDocument();
							fail.WriteStartElement(entity.ToString());

							// Iterate through each record
							while (allRecords.MoveNext()) {
								try {

									// Has the user asked us to cancel?
									if (progress.Cancelled) {
										log.Debug("Task cancelled.", LogLevelEnum.Task);
										success.WriteEndDocument();
										fail.WriteEndDocument();
										return result;
									}

									Uri uri;

									// Without an id child, only this record fails, through the
									// generic catch below.
									if (update) {
										// Get the ID we need to launch the request to Big Commerce.
										XPathNavigator idNode = allRecords.Current.SelectSingleNode("id");
										if (idNode == null) {
											throw new Exception("No ID number specified for " + singleEntity + " number " + allRecords.CurrentPosition);
										}
										uri = new Uri(Connection.ApiUrl + entity + "/" + idNode.Value);
									}
									else {
										uri = new Uri(Connection.ApiUrl + entity);
									}

									request = (HttpWebRequest)WebRequest.Create(uri);

									request.Headers.Add("Authorization: Basic " + EncodeTo64(Connection.Username + ":" + Connection.ApiToken));
									request.UserAgent = "Quaberia";
									if (update) {
										request.Method = "PUT";
									}
									else {
										request.Method = "POST";
									}
									request.ContentType = "application/xml";
									using (Stream requestStream = request.GetRequestStream())
									using (XmlWriter output = XmlWriter.Create(requestStream)) {
										// Reparsing the current node gives a standalone document
										// whose root is the record element, and that document is
										// what gets sent.
										XDocument record = XDocument.Parse(allRecords.Current.OuterXml);

										// we need to remove the ID node from the request, since it's in the URL.
										if (record.XPathSelectElement(singleEntity + "/id") != null) {
											record.XPathSelectElement(singleEntity + "/id").Remove();
										}
										record.WriteTo(output);
									}

									// Get the response and see what we got back
									string response = new StreamReader(request.GetResponse().GetResponseStream()).ReadToEnd();
									// The success file receives the server's reply root for each
									// record, not the record that was sent. Flushing after each
									// one keeps the file current up to the last success.
									XDocument responseDocument = XDocument.Parse(response);
									responseDocument.Root.WriteTo(success);
									success.Flush();

									OutCount++;

									log.Debug((update ? "Updated" : "Inserted") + " " + singleEntity + " " + allRecords.CurrentPosition + " of " + allRecords.Count, LogLevelEnum.Task);
									// e.g. record 2 of 8 gives 25.
									progress.Update((int)((allRecords.CurrentPosition / (double)allRecords.Count) * 100));
								}
								catch (WebException we) {
									// Every request uses the same credentials, so a 401 ends the
									// whole run; HandleException also deletes the saved token.
									if (this.IsAuthorisationError(we)) {
										success.WriteEndDocument();
										fail.WriteEndDocument();
										log.Error(this.HandleException(we));
										LastResult = ResultCode.Fail;
										return result;
									}
									
									log.Error(this.HandleException(we));
									// Other web errors fail only this record; the body of the
									// error response becomes the error detail in the fail file.
									this.AppendToFailFile(fail, allRecords.Current.OuterXml, log, allRecords.CurrentPosition, we);
									ErrorCount++;
								}
								catch (Exception ex) {
									log.Error(ex);
									this.AppendToFailFile(fail, allRecords.Current.OuterXml, log, allRecords.CurrentPosition, ex);
									ErrorCount++;
								}
							}
							// Send the closing tags to the files and save
							success.WriteEndDocument();
							success.Flush();
							fail.WriteEndDocument();
							fail.Flush();
						}
					}
				}
			}
			// Set even when every record failed; failures show only in ErrorCount and the fail
			// file.
			LastResult = ResultCode.Success;
			progress.Complete();

			return result;
		}

		/// <summary>
		/// Builds a user message by matching status codes in the exception's message text, checking
		/// 401 first. The 401 case removes the BIG_COMMERCE.ApiToken variable from the workflow;
		/// unmatched codes fall back to the raw message.
		/// </summary>
		private string HandleException(WebException we) {
			if (this.IsAuthorisationError(we)) {
				this.Parent.Variables.RemoveAll(x => x.Key.Equals("BIG_COMMERCE.ApiToken"));
				return "Failed to log in to BigCommerce. You will be prompted to login again the next time you run the workflow.";
			}
			if (we.Message.Contains("403")) {
				return "You do not have permission to perform this operation. Permissions can be changed through the store control panel.";
			} 
			if (we.Message.Contains("304")) {
				return "No records have been modified since the date specified";
			}
			if (we.Message.Contains("503")) {
				return "The BigCommerce API is currently unavailable";
			}
			if (we.Message.Contains("509")) {
				return "You have reached your requests-per-hour limitation.";
			}
			if (we.Message.Contains("400")) {
				return "The BigCommerce API was unable to handle the request. Please check for problems with the data entered.";
			}
			return we.Message;
		}


		/// <summary>
		/// Like PutOrPost, but decides per record between update and insert. If entity contains
		/// "/", it is a format template filled with GetIdentifier's result, and its last segment
		/// names the records: "a/{0}/bs" with identifier "7" targets "a/7/bs" and reads records
		/// from "bs/b". Returns an empty QuaberiaObject on every path.
		/// </summary>
		public QuaberiaObject Upsert(string entity, QuaberiaObject inputFile, QuaberiaObject successFile, QuaberiaObject failFile, IProgress progress, ILog log) {
			progress.Update(0);

			QuaberiaObject result = new QuaberiaObject();

			HttpWebRequest request;
			string path = entity;


			// entity becomes the last segment, while path keeps the full template for building
			// URIs.
			bool isOption = entity.Contains("/");
			if (isOption) {
				int position = entity.LastIndexOf("/");
				entity = entity.Substring(position + 1);
			}

			using (Stream inputStream = inputFile.OpenRead()) {
				XPathDocument xPathDocument = new XPathDocument(inputStream);
				XPathNavigator xPathNavigator = xPathDocument.CreateNavigator();
				string singleEntity = entity.ToString().Substring(0, entity.ToString().Length - 1);
				XPathNodeIterator allRecords = xPathNavigator.Select(entity + "/" + singleEntity);
				log.Debug("Found " + allRecords.Count + " " + entity + " in '" + (string)inputFile + "'", LogLevelEnum.Task);

				InCount = allRecords.Count;

				using (Stream successStream = successFile.OpenWrite())
				using (XmlWriter success = XmlWriter.Create(successStream)) {
					using (Stream failStream = failFile.OpenWrite())
					using (XmlWriter fail = XmlWriter.Create(failStream)) {

						// create files with root tags
						success.WriteStartDocument();
						success.WriteStartElement(entity.ToString());

						fail.WriteStartDocument();
						fail.WriteStartElement(entity.ToString());

						// Iterate through each record
						while (allRecords.MoveNext()) {
							try {

								// Has the user asked us to cancel?
								if (progress.Cancelled) {
									log.Debug("Task cancelled.", LogLevelEnum.Task);
									success.WriteEndDocument();
									fail.WriteEndDocument();
									return result;
								}

								// Determine whether we're doing an update or insert

								bool isUpdate = false;
								Uri uri;

								if (isOption) {
									// Starting URI, used for inserts: the filled template or the
									// plain collection, without ".xml".
									uri = new Uri(Connection.ApiUrl + string.Format(path, GetIdentifier(allRecords.Current)));
								}
								else {
									uri = new Uri(Connection.ApiUrl + entity);
								}

								// An id child means update, with the id and ".xml" on the URL.
								// Without one, products fall back to a lookup by sku, and any
								// other entity is inserted with POST.
								XPathNavigator idNode = allRecords.Current.SelectSingleNode("id");
								if (idNode != null) {
									isUpdate = true;
									if (isOption) {
										uri = new Uri(Connection.ApiUrl + string.Format(path, GetIdentifier(allRecords.Current)) + "/" + idNode.Value + FORMAT);
									}
									else {
										uri = new Uri(Connection.ApiUrl + entity + "/" + idNode.Value + FORMAT);
									}
								}
								else if (entity == Entity.products.ToString()) {
									// Costs one extra GET per product. A match turns the record
									// into a PUT to the found id, even though the input had no id.
									string id = LookupRecord(entity, allRecords.Current, "sku");
									if (!string.IsNullOrEmpty(id)) {
										isUpdate = true;
										uri = new Uri(Connection.ApiUrl + entity + "/" + id + FORMAT);
									}
								}

								XDocument record = XDocument.Parse(allRecords.Current.OuterXml);

								// A subclass hook that may edit the record before it is sent. It
								// runs before the id is removed, so it still sees the id.
								this.ProcessRecord(record);

								// need to remove the ID node from the request, since it's in the URL.
								if (isUpdate && record.XPathSelectElement(singleEntity + "/id") != null) {
									record.XPathSelectElement(singleEntity + "/id").Remove();
								}

								request = CreateRequest(uri);
								if (isUpdate) {
									request.Method = "PUT";
								}
								else {
									request.Method = "POST";
								}

								using (Stream requestStream = request.GetRequestStream())
								using (XmlWriter output = XmlWriter.Create(requestStream)) {
									record.WriteTo(output);
								}

								// Get the response and see what we got back
								XDocument responseDocument;
								using (WebResponse response = request.GetResponse()) {
									using (StreamReader streamReader = new StreamReader(response.GetResponseStream())) {
										responseDocument = XDocument.Parse(streamReader.ReadToEnd());
									}
								}
								responseDocument.Root.WriteTo(success);

								OutCount++;

								log.Debug((isUpdate? "Updated" :"Inserted") + " " + singleEntity + " " + allRecords.CurrentPosition + " of " + allRecords.Count, LogLevelEnum.Task);
								progress.Update((int)((allRecords.CurrentPosition / (double)allRecords.Count) * 100));
							}
							catch (WebException we) {
								// Only a fixed message is logged here. HandleException is not
								// called, so the saved token stays in the workflow variables.
								if (this.IsAuthorisationError(we)) {
									success.WriteEndDocument();
									fail.WriteEndDocument();
									log.Error("Failed to log in to BigCommerce. Please check your login details.");
									LastResult = ResultCode.Fail;
									return result;
								}
								// AppendToFailFile logs a per-record message; the exception text
								// itself is not logged on this path.
								this.AppendToFailFile(fail, allRecords.Current.OuterXml, log, allRecords.CurrentPosition, we);
								ErrorCount++;
							}
							catch (Exception ex) {
								log.Error(ex);
								this.AppendToFailFile(fail, allRecords.Current.OuterXml, log, allRecords.CurrentPosition, ex);
								ErrorCount++;
							}
						}
						// Send the closing tags to the files and save
						success.WriteEndDocument();
						success.Flush();
						fail.WriteEndDocument();
						fail.Flush();
					}
				}
			}
			LastResult = ResultCode.Success;
			progress.Complete();

			return result;
		}

		protected virtual string GetIdentifier(XPathNavigator record) {
			// With this default, a template's "{0}" is filled with nothing, so "a/{0}/bs" becomes
			// "a//bs" unless a subclass overrides it.
			return string.Empty;
		}

		protected virtual void ProcessRecord(XDocument record) {
		}

		/// <summary>
		/// Returns the id of the first record whose field matches, or empty when the field is
		/// missing or blank, the response is empty, or nothing matches. The value is URL-encoded,
		/// so a sku of "A B" is sent as "sku=A+B". A non-success HTTP status throws a WebException
		/// to the caller.
		/// </summary>
		protected string LookupRecord(string entity, XPathNavigator record, string field) {
			string id = string.Empty;

			XPathNavigator node = record.SelectSingleNode(field);
			if (node != null && !string.IsNullOrEmpty(node.Value)) {
				string singleEntity = entity.Substring(0, entity.ToString().Length - 1);

				Uri uri = new Uri(Connection.ApiUrl + entity + "?" + field + "=" + System.Web.HttpUtility.UrlEncode(node.Value));
				HttpWebRequest request = CreateRequest(uri);

				request.Method = "GET";
				string response = string.Empty;
				using (WebResponse webResponse = request.GetResponse()) {
					using (StreamReader streamReader = new StreamReader(webResponse.GetResponseStream())) {
						response = streamReader.ReadToEnd();
					}
				}
				
				if (!string.IsNullOrEmpty(response)) {
					XDocument responseXDocument = XDocument.Parse(response);
					// An absolute path from the root; with several matches, the first in document
					// order wins.
					XElement element = responseXDocument.XPathSelectElement(string.Format("/{0}/{1}/id", entity, singleEntity));
					if (element != null) {
						id = element.Value;
					}
				}
			}
			return id;
		}

		/// <summary>
		/// Fetches one record without ".xml" and returns a navigator at the document root, or null
		/// for an empty id. The XPathDocument is fully loaded before the reader is disposed, so the
		/// navigator stays usable.
		/// </summary>
		protected XPathNavigator GetRecordById(string entity, string id) {
			XPathNavigator result = null;

			if (!string.IsNullOrEmpty(id)) {
				Uri uri = new Uri(Connection.ApiUrl + entity + "/" + id);
				HttpWebRequest request = CreateRequest(uri);

				request.Method = "GET";
				using (WebResponse webResponse = request.GetResponse()) {
					using (StreamReader streamReader = new StreamReader(webResponse.GetResponseStream())) {
						XPathDocument xPathDocument = new XPathDocument(streamReader);
						result = xPathDocument.CreateNavigator();
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Adds "/" only when the path lacks one, so entity products with path "5" or "/5" both
		/// give ApiUrl + "products/5.xml", followed by any query string.
		/// </summary>
		protected Uri BuildUri(Entity entity, string path, NameValueCollection query = null) {

			StringBuilder uri = new StringBuilder(Connection.ApiUrl);
			uri.Append(entity);
			if (!string.IsNullOrEmpty(path)) {
				uri.AppendFormat("{0}{1}", path.StartsWith("/") ? string.Empty : "/", path);
			}
			uri.Append(FORMAT);

			if (query != null) {
				uri.Append(ToQueryString(query));
			}

			return new Uri(uri.ToString());
		}

		/// <summary>
		/// Sets Basic auth from Connection, the User-Agent and an XML content type. The method
		/// stays the HttpWebRequest default of GET unless the caller changes it.
		/// </summary>
		protected HttpWebRequest CreateRequest(Uri uri) {

			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
			request.Headers.Add("Authorization: Basic " + EncodeTo64(Connection.Username + ":" + Connection.ApiToken));
			request.UserAgent = "Quaberia";
			request.ContentType = "application/xml";

			return request;
		}

		/// <summary>
		/// Writes the failed record to the fail file with an Errors element appended as its last
		/// child. Both parts are parsed first because WriteRaw emits text without checking it, so
		/// malformed XML would corrupt the fail file.
		/// </summary>
		private void AppendToFailFile(XmlWriter fail, string xml, ILog log, int recordNum, Exception ex) {
			log.Error(string.Format("Failed to process record {0}. See fail file for details.", recordNum));
			XmlDocument xml_doc = new XmlDocument();
			xml_doc.LoadXml(xml);
			StringBuilder errorBuilder = new StringBuilder();
            // A web error's response body is used as the error XML. If it is not well-formed XML,
            // the escaped message is used instead. For other errors the message is escaped, so characters like
            // '<' can't break the generated Errors element.
            if (ex is WebException && (ex as WebException).Response != null) {
                // Reading the body here consumes the response stream.
                using (StreamReader reader = new StreamReader((ex as WebException).Response.GetResponseStream())) {
                    string readLine;
                    while ((readLine = reader.ReadLine()) != null) {
                        errorBuilder.AppendLine(readLine);
                    }
                }
            }
            else {
                errorBuilder.AppendLine("<Errors>");
                errorBuilder.AppendLine("<Error>");
                errorBuilder.AppendLine("<Message>" + System.Security.SecurityElement.Escape(ex.Message) + "</Message>");
                errorBuilder.AppendLine("</Error>");
                errorBuilder.AppendLine("</Errors>");
            }

			XmlDocument error_xml_doc = new XmlDocument();
			try {
				error_xml_doc.LoadXml(errorBuilder.ToString());
			}
			catch (XmlException) {
				// For example, an HTML error page fails to parse and is replaced by the escaped
				// exception message.
				error_xml_doc.LoadXml("<Errors><Error><Message>" + System.Security.SecurityElement.Escape(ex.Message) + "</Message></Error></Errors>");
			}
			XmlDocumentFragment xfrag = xml_doc.CreateDocumentFragment();
			// Going through a fragment imports the error element into the record's own document so
			// it can be appended there.
			xfrag.InnerXml = error_xml_doc.DocumentElement.OuterXml;
			xml_doc.DocumentElement.AppendChild(xfrag);
			
			fail.WriteRaw(xml_doc.InnerXml);
		}

		/// <summary>
		/// Makes one authenticated GET to countries/count. Any WebException counts as invalid and
		/// is logged when a workflow log is available; other exceptions, such as a malformed
		/// ApiUrl, propagate.
		/// </summary>
		public static bool ValidateCredentials(BcConnection credentials) {
			Uri uri = new Uri(credentials.ApiUrl + "countries/count");
			WebClient client = new WebClient {
				Headers = {
					"Authorization: Basic " + EncodeTo64(credentials.Username + ":" + credentials.ApiToken),
					"User-Agent: Quaberia"
				}
			};
			try {
				client.DownloadString(uri);
				return true;
			}
			catch (WebException we) {
				if(RunTime.CanLog) RunTime.ActiveWorkflow.Log.Error("Failed to log in to BigCommerce: " + we.Message);
				return false;
			}
		}

		public bool Connect() {
			bool valid = false;
			// Resolves the pointer through the parent's connection service. Returns false when no
			// connection is found or IsValid fails, and callers must not send requests in that
			// case.
			this.Connection =this.ConnectionPointer.GetConnection(this.Parent.ConnectionService);
			if (this.Connection != null) {
				valid = this.Connection.IsValid();
				if (!valid) {
					if(RunTime.CanLog) RunTime.ActiveWorkflow.Log.Error("The connection to Big Commerce is invalid. Please check that all the required information has been provided.");
				}
			} else {
				if(RunTime.CanLog) RunTime.ActiveWorkflow.Log.Error("No connection to Big Commerce has been specified");
			}
			return valid;
		}

		public static string EncodeTo64(string toEncode) {
			// Produces the Basic auth value from "user:token", encoding it with
			// RunTime.DefaultEncoding before base64.
			byte[] toEncodeAsBytes = RunTime.DefaultEncoding.GetBytes(toEncode);
			return Convert.ToBase64String(toEncodeAsBytes);
		}

		protected bool IsAuthorisationError(WebException we) {
			// Detects a 401 from the exception's message text, not from the response status code.
			return we.Message.Contains("401");
		}

		protected string ToQueryString(NameValueCollection nvc) {
			string result = string.Empty;

			if (nvc != null && nvc.Count > 0) {
				// Each key makes one pair per value, so status_id with values 1 and 2 gives
				// "?status_id=1&status_id=2". A null or empty collection returns "", so callers
				// cannot rely on a leading "?".
				IEnumerable<string> enumerable = nvc.AllKeys.SelectMany(key => nvc.GetValues(key), (key, value) => string.Format("{0}={1}", System.Web.HttpUtility.UrlEncode(key), System.Web.HttpUtility.UrlEncode(value)));
				string[] array = enumerable.ToArray();
				result = string.Format("?{0}", string.Join("&", array));
			}

			return result;
		}
		#endregion
	}
}
