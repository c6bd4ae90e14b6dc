/*
 * Wraps the Visualsoft SOAP API: each public method fills in a parameter object, hands it to
 * Execute, and unwraps the result with GetData. Execute writes a SOAP envelope with the
 * connection's ClientID, Username and Password in a VSAuth header and the serialized parameters
 * under an element named after the method. It posts the envelope to BaseUrl and retries without
 * limit while the server answers 429. It turns other protocol errors into exceptions via
 * ExtractError. A successful body is parsed by ExtractResult into a VisualsoftResponse; parse
 * failures are stored on the SoapResponse and rethrown by GetData.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;
using Quaberia.Core;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Visualsoft.Objects;
using Quaberia.Ecommerce.Visualsoft.Tasks;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;

namespace Quaberia.Ecommerce.Visualsoft.Client
{
	/// <summary>
	/// Only the URLs, connection and timeout are kept between calls, and Execute creates a fresh
	/// HttpWebRequest every time.
	/// </summary>
	public class VisualsoftApiClient
	{
		#region Properties

		/// <summary>
		/// Endpoint every request is posted to and the prefix of each SOAPAction header.
		/// </summary>
		public String BaseUrl { get; private set; }

		/// <summary>
		/// Also declared as the ns1 prefix in the envelope, so method and VSAuth elements fall in
		/// this namespace.
		/// </summary>
		public String Namespace { get; private set; }

		/// <summary>
		/// Appended as the final path segment of BaseUrl.
		/// </summary>
		internal const Int32 ApiVersion = 6;

		#endregion

		#region Members

		private VisualsoftConnection _connection;
		private Int32 _timeoutSeconds;

		#endregion

		#region Constructors

		/// <summary>
		/// For a connection Url of "X" or "X/", Namespace becomes "X/api/soap/service" and BaseUrl
		/// "X/api/soap/service/6". The timeout is in seconds and becomes milliseconds in Execute.
		/// </summary>
		public VisualsoftApiClient(VisualsoftConnection connection, Int32 timeoutSeconds = 100)
		{
			Namespace = connection.Url;
			if (!Namespace.EndsWith("/"))
				Namespace += "/";
			Namespace += "api/soap/service";
			BaseUrl = $"{Namespace}/{ApiVersion}";

			_connection = connection;
			_timeoutSeconds = timeoutSeconds;
		}

		#endregion
		
		/// <summary>
		/// Every public call follows this pattern: pick the SOAP method name, build its parameter
		/// body, execute, then let GetData throw if the reply could not be parsed.
		/// </summary>
		public VisualsoftResponse<CustomerWrapper> GetCustomer(Int32 id)
		{
			var request = new SoapRequest<GetCustomerParameters>();
			request.Method = Consts.SoapMethods.GetCustomer;
			request.Body = new GetCustomerParameters
			{
				customer_id = id
			};

			var response = Execute<GetCustomerParameters, CustomerWrapper>(request);
			return GetData(response);
		}

		public VisualsoftResponse<CustomerList> GetCustomers(String matchMode, String lookup)
		{
			var request = new SoapRequest<GetCustomersParameters>();
			request.Method = Consts.SoapMethods.GetUpdatedCustomers;
			request.Body = new GetCustomersParameters
			{
				match_mode = matchMode,
				lookup = lookup,
			};

			var response = Execute<GetCustomersParameters, CustomerList>(request);
			return GetData(response);
		}

		/// <summary>
		/// This overload sets interval and the next one sets timestamp; whichever is not passed
		/// keeps its default in the parameter object.
		/// </summary>
		public VisualsoftResponse<CustomerList> GetUpdatedCustomers(Int32 interval, Int32? limit, Int32? offset)
		{
			var request = new SoapRequest<GetUpdatedCustomersParameters>();
			request.Method = Consts.SoapMethods.GetUpdatedCustomers;
			request.Body = new GetUpdatedCustomersParameters
			{
				interval = interval,
				limit = limit,
				offset = offset,
			};

			var response = Execute<GetUpdatedCustomersParameters, CustomerList>(request);
			return GetData(response);
		}

		public VisualsoftResponse<CustomerList> GetUpdatedCustomers(DateTime timestamp, Int32? limit, Int32? offset)
		{
			var request = new SoapRequest<GetUpdatedCustomersParameters>();
			request.Method = Consts.SoapMethods.GetUpdatedCustomers;
			request.Body = new GetUpdatedCustomersParameters
			{
				timestamp = timestamp,
				limit = limit,
				offset = offset,
			};

			var response = Execute<GetUpdatedCustomersParameters, CustomerList>(request);
			return GetData(response);
		}

		/// <summary>
		/// Both dates are sent as culture-independent text with a 24-hour clock, so the machine's
		/// regional settings do not change the request.
		/// </summary>
		public VisualsoftResponse<WebOrderList> GetOrdersByDateRange(DateTime from, DateTime to, Boolean successfulOnly, Int32? limit, Int32? offset)
		{
			var request = new SoapRequest<GetOrdersByDateRangeParameters>();
			request.Method = Consts.SoapMethods.GetOrdersByDateRange;
			request.Body = new GetOrdersByDateRangeParameters
			{
				from_date = from.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
				to_date = to.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
				successful_only = (VisualsoftBool)successfulOnly,
				limit = limit,
				offset = offset,
			};

			var response = Execute<GetOrdersByDateRangeParameters, WebOrderList>(request);
			return GetData(response);
		}
		
		public VisualsoftResponse<WebOrderList> GetNewOrders(Boolean autoUpdate, String channel, Int32? limit, Int32? offset)
		{
			var request = new SoapRequest<GetNewOrdersParameters>();
			request.Method = Consts.SoapMethods.GetNewOrders;
			request.Body = new GetNewOrdersParameters
			{
				auto_update = autoUpdate,
				channel = channel,
				limit = limit,
				offset = offset,
			};

			var response = Execute<GetNewOrdersParameters, WebOrderList>(request);
			return GetData(response);
		}

		public VisualsoftResponse<WebOrderList> GetUpdatedOrders(Int32 minsSince, Int32? limit, Int32? offset)
		{
			var request = new SoapRequest<GetUpdatedOrdersParameters>();
			request.Method = Consts.SoapMethods.GetUpdatedOrders;
			request.Body = new GetUpdatedOrdersParameters
			{
				mins_since = minsSince,
				limit = limit,
				offset = offset,
			};

			var response = Execute<GetUpdatedOrdersParameters, WebOrderList>(request);
			return GetData(response);
		}

		/// <summary>
		/// The ids are nested inside an orders element as an order_id array; unlike
		/// MarkOrdersAsDownloaded, no XsdType is set here.
		/// </summary>
		public VisualsoftResponse<WebOrderList> GetOrdersById(List<Int32> ids)
		{
			var request = new SoapRequest<GetOrdersParameters>();
			request.Method = Consts.SoapMethods.GetOrders;
			request.Body = new GetOrdersParameters
			{
				orders = new Orders
				{
					order_id = new SoapArray<Int32>
					{
						Items = ids
					}
				}
			};

			var response = Execute<GetOrdersParameters, WebOrderList>(request);
			return GetData(response);
		}

		/// <summary>
		/// XsdType "int" is given for the order id array sent with this call.
		/// </summary>
		public VisualsoftResponse<String> MarkOrdersAsDownloaded(List<Int32> orderIds)
		{
			var request = new SoapRequest<MarkOrdersAsDownloadedParameters>();
			request.Method = Consts.SoapMethods.MarkOrdersAsDownloaded;
			request.Body = new MarkOrdersAsDownloadedParameters
			{
				order_ids = new SoapArray<Int32>
				{
					Items = orderIds,
					XsdType = "int"
				}
			};

			var response = Execute<MarkOrdersAsDownloadedParameters, String>(request);
			return GetData(response);
		}

		public VisualsoftResponse<StockLevelResponse> SetStock(String productReference, Int32 stockLevel)
		{
			var request = new SoapRequest<SetStockParameters>();
			request.Method = Consts.SoapMethods.SetStock;
			request.Body = new SetStockParameters
			{
				product_reference = productReference,
				stock_level = stockLevel
			};

			var response = Execute<SetStockParameters, StockLevelResponse>(request);
			return GetData(response);
		}

		public VisualsoftResponse<ProductList> GetProducts(String fileType, IEnumerable<String> productReferences = null, Int32? limit = null, Int32? offset = null)
		{
			var request = new SoapRequest<GetProductsParameters>();
			request.Method = Consts.SoapMethods.GetProducts;
			request.Body = new GetProductsParameters
			{
				file_Type = fileType,
				limit = limit,
				offset = offset
			};

			// When no references are given, product_references is left unset; ToList copies the
			// sequence into a list before serialization.
			if (productReferences != null)
			{
				request.Body.product_references = new SoapArray<String>
				{
					Items = productReferences.ToList()
				};
			}

			var response = Execute<GetProductsParameters, ProductList>(request);
			return GetData(response);
		}

		public VisualsoftResponse<ProductList> GetUpdatedProducts(DateTime dateTime, String fileType, Int32? limit, Int32? offset)
		{
			var request = new SoapRequest<GetUpdatedProductsParameters>();
			request.Method = Consts.SoapMethods.GetUpdatedProducts;
			request.Body = new GetUpdatedProductsParameters
			{
				date_time = dateTime,
				file_Type = fileType,
				limit = limit,
				offset = offset
			};

			var response = Execute<GetUpdatedProductsParameters, ProductList>(request);
			return GetData(response);
		}

		public VisualsoftResponse<SubmitProductsResponse> SubmitProducts(List<Product> products)
		{
			var request = new SoapRequest<SubmitProductsParameters>();
			request.Method = Consts.SoapMethods.SubmitProducts;
			request.Body = new SubmitProductsParameters
			{
				PRODUCTS = products
			};

			var response = Execute<SubmitProductsParameters, SubmitProductsResponse>(request);
			return GetData(response);
		}

		/// <summary>
		/// Builds and posts the SOAP envelope, then loops until an HTTP response is obtained.
		/// Throttled replies cause a retry, and other web errors are thrown. The response body is
		/// read into RawData and parsed into Data, with any parse exception stored in ParseError
		/// instead of thrown.
		/// </summary>
		private SoapResponse<VisualsoftResponse<TResponse>> Execute<TRequest, TResponse>(SoapRequest<TRequest> request)
		{
			HttpWebResponse httpResponse = null;

			// httpResponse stays null only after a 429, which leads to another attempt; there is
			// no retry count.
			while (httpResponse == null)
			{
				#region Request

				// A new request is built on every pass because an HttpWebRequest cannot be sent
				// twice.
				var httpRequest = (HttpWebRequest)WebRequest.Create(BaseUrl);
				// Basic credentials are attached only when a username is set; PreAuthenticate
				// sends them without waiting for a challenge.
				if (!String.IsNullOrEmpty(_connection.BasicAuthUsername))
				{
					httpRequest.Credentials = new NetworkCredential(_connection.BasicAuthUsername, _connection.BasicAuthPassword);
					httpRequest.PreAuthenticate = true;
				}
				// For method GetCustomer the header is BaseUrl + "#GetCustomer".
				httpRequest.Headers.Add("SOAPAction", BaseUrl + "#" + request.Method);
				httpRequest.ContentType = "text/xml;charset=\"utf-8\"";
				httpRequest.Accept = "text/xml";
				httpRequest.Method = "POST";
				// With the default 100 seconds this is 100000 milliseconds.
				httpRequest.Timeout = _timeoutSeconds * 1000;

				using (var requestStream = httpRequest.GetRequestStream())
				using (var writer = new XmlTextWriter(requestStream, Encoding.UTF8))
				{
					writer.WriteStartDocument();
					writer.WriteStartElement("soap", "Envelope", "http://schemas.xmlsoap.org/soap/envelope/");
					writer.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
					writer.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
					writer.WriteAttributeString("xmlns", "ns1", null, Namespace);
					// The VSAuth header carries ClientID, Username and Password on every call.
					writer.WriteStartElement("soap:Header");
					writer.WriteStartElement("ns1:VSAuth");
					writer.WriteElementString("ClientID", _connection.ClientId);
					writer.WriteElementString("Username", _connection.Username);
					writer.WriteElementString("Password", _connection.Password);
					writer.WriteEndElement();
					writer.WriteEndElement();
					writer.WriteStartElement("soap:Body");
					// The method element wraps the parameters; ExtractResult later looks for the
					// element named after the method plus "Response".
					writer.WriteStartElement("ns1:" + request.Method);

					if (request.Body != null)
					{
						using (var bodyStream = new MemoryStream())
						{
							XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
							ns.Add("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");

							// The parameter object is serialized on its own, then only its root's
							// inner XML is copied in, so its fields sit directly under the method
							// element without the class's wrapper element.
							var serializer = new XmlSerializer(typeof(TRequest));
							serializer.Serialize(bodyStream, request.Body, ns);
							bodyStream.Position = 0;

							var requestXDoc = XDocument.Load(bodyStream);
							var xmlReader = requestXDoc.Root.CreateReader();
							xmlReader.MoveToContent();
							writer.WriteRaw(xmlReader.ReadInnerXml());
						}
					}

					// WriteEndDocument closes every element still open: the method element, Body
					// and Envelope.
					writer.WriteEndDocument();
				}

				#endregion

				#region Response

				try
				{
					httpResponse = (HttpWebResponse)httpRequest.GetResponse();
				}
				catch(WebException wex)
				{
					Exception fault = null;
					try
					{
						if (wex.Status == WebExceptionStatus.ProtocolError)
						{
							var error = wex.Response as HttpWebResponse;
							if (error != null)
							{
								// Handle API throttling
								if (error.StatusCode == (HttpStatusCode)429)
								{
									if (RunTime.CanLog)
									{
										RunTime.ActiveWorkflow.Log.Debug("A request to the Visualsoft API was throttled. Retrying in 10 seconds.", LogLevelEnum.Task);
									}
									error.Close();
									System.Threading.Thread.Sleep(10000);
								}

								// Handle soap faults
								else
								{
									// Any other protocol error with a response body is read as a
									// SOAP fault and converted by ExtractError.
									using (var errorStream = error.GetResponseStream())
									using (var reader = new StreamReader(errorStream))
									{
										var errorXml = XDocument.Parse(reader.ReadToEnd());
										var ex = ExtractError(errorXml, wex);
										fault = ex;
										throw ex;
									}
								}
							}

							// Throw the exception as normal if we didn't catch it
							else
							{
								throw wex;
							}
						}
						else
						{
							throw wex;
						}
					}
					catch(Exception ex)
					{
						// Only the exception built by ExtractError escapes as is; if reading or
						// parsing the fault body throws, the original WebException is thrown
						// instead.
						if (ex == fault)
							throw;
						throw wex;
					}
				}

				#endregion
			}

			// The status code and raw text are kept even when parsing fails.
			var result = new SoapResponse<VisualsoftResponse<TResponse>>();
			result.StatusCode = httpResponse.StatusCode;

			using (var responseStream = httpResponse.GetResponseStream())
			using (var reader = new StreamReader(responseStream))
			{
				result.RawData = reader.ReadToEnd();

				// Parse errors are stored rather than thrown so GetData can wrap them with a
				// uniform message.
				try
				{
					var responseXml = XDocument.Parse(result.RawData);
					result.Data = ExtractResult<TResponse>(responseXml, request.Method);
				}
				catch (Exception ex)
				{
					result.ParseError = ex;
				}
			}

			return result;
		}

		/// <summary>
		/// Extracts the result from the response document
		/// </summary>
		private VisualsoftResponse<TResponse> ExtractResult<TResponse>(XDocument response, String methodName)
		{
			// Get the ns1 namespace
			var ns = response.Root.Attributes().FirstOrDefault(a => a.Name.LocalName == "ns1");

			// The prefix is taken from the reply's own root declaration instead of Namespace, so
			// the server's namespace value is what gets matched.
			if (ns != null)
			{
				var nsManager = new XmlNamespaceManager(new NameTable());
				nsManager.AddNamespace("ns1", ns.Value);

				// Find the response element
				var returnNode = response.XPathSelectElement("//ns1:" + methodName + "Response", nsManager);
				// The first child of the Response element must be an element holding the return
				// data; text or a missing Response element ends in an exception that Execute
				// stores as ParseError.
				var xml = returnNode.FirstNode.ToString();
				if (returnNode.FirstNode.NodeType == System.Xml.XmlNodeType.Element)
				{
					var xdoc = XDocument.Parse(xml);

					// Remove the namespaces - we use capital letters in the class and cannot have the namespaces do this for us
					var noNamespaceXml = Utils.RemoveNamespaces(xdoc);

					// Deserializes the namespace-free copy of that first child as the generic
					// response type.
					var serializer = new XmlSerializer(typeof(VisualsoftResponse<TResponse>));

					return (VisualsoftResponse<TResponse>)serializer.Deserialize(noNamespaceXml.CreateReader());
				}
				else
				{
					// Reached when the first child is not an element, for example plain text.
					throw new Exception("Unexpected response from Visualsoft API: " + returnNode.FirstNode.ToString());
				}
			}
			else
			{
				// Raised when the root carries no ns1 declaration, so the Response element cannot
				// be located.
				throw new Exception("Unexpected response from Visualsoft API: ns1 namespace not found");
			}
		}

		/// <summary>
		/// Extracts the error from the XML response
		/// </summary>
		private Exception ExtractError(XDocument response, WebException wex)
		{
			// Faults are looked up in the standard SOAP 1.1 envelope namespace under the SOAP-ENV
			// prefix.
			var nsManager = new XmlNamespaceManager(new NameTable());
			nsManager.AddNamespace("SOAP-ENV", "http://schemas.xmlsoap.org/soap/envelope/");

			var faultElement = response.XPathSelectElement("//SOAP-ENV:Fault", nsManager);

			String faultcode = String.Empty;
			String faultString = String.Empty;
			// Descendants never returns null, so both branches always run, and First throws if the
			// element is absent.
			if (faultElement.Descendants("faultcode") != null)
			{
				faultcode = faultElement.Descendants("faultcode").First().Value;
			}
			if (faultElement.Descendants("faultstring") != null)
			{
				faultString = faultElement.Descendants("faultstring").First().Value;
			}

			// A faultcode "Client" and faultstring "Bad id" give "Client: Bad id"; a faultstring
			// alone gives "Bad id".
			var message = String.Empty;
			if (!String.IsNullOrEmpty(faultcode))
			{
				message += faultcode;
			}
			if (!String.IsNullOrEmpty(faultString))
			{
				if (!String.IsNullOrEmpty(message))
					message += ": " + faultString;
				else
					message += faultString;
			}

            // An "Authentication Failed" code becomes a ConnectionException that carries the
            // connection.
            if (faultcode == "Authentication Failed")
			{
				return new ConnectionException(message, _connection);
			}
			else if (!String.IsNullOrEmpty(message))
			{
				return new Exception(message);
			}

			// With neither code nor string present, the original WebException is returned
			// unchanged.
			return wex;
		}

		/// <summary>
		/// Attempts to return Data from the response, or throws an exception if the response could not be parsed
		/// </summary>
		private TResponse GetData<TResponse>(SoapResponse<TResponse> response)
		{
			// Data is returned as is when parsing succeeded, even if it is null.
			if (response.ParseError == null)
			{
				return response.Data;
			}
			else
			{
				// The stored parse exception becomes the inner exception, and its message is
				// appended to this one.
				throw new Exception("Unable to parse the response from the Visualsoft API: " + response.ParseError.Message, response.ParseError);
			}
		}
	}

	/// <summary>
	/// Represents a Visualsoft response.
	/// </summary>
	[XmlType("return")]
	public class VisualsoftResponse<T> 
	{
		/// <summary>
		/// The Visualsoft version being used
		/// </summary>
		public Int32? ServiceVersion { get; set; }

		/// <summary>
		/// An identifying request number. Stored as received
		/// </summary>
		public Int32? RequestID { get; set; }

		/// <summary>
		/// The date time passed in by the user/application stored as received
		/// </summary>
		public DateTime? DateTime { get; set; }

		/// <summary>
		/// Each of any errors which occurred while attempting to process the request
		/// </summary>
		public List<Error> Errors { get; set; }

		/// <summary>
		/// Each of any warning messages which occurred while attempting to process this request
		/// </summary>
		public List<Warning> Warnings { get; set; }

		/// <summary>
		/// Request results. Available attributes will depend on the request.
		/// </summary>
		public T Result { get; set; }
	}

	/// <summary>
	/// Represents a warning from a Visualsoft response
	/// </summary>
	public class Warning
	{
		/// <summary>
		/// The warning text is the element's text content rather than a child element.
		/// </summary>
		[XmlText]
		public String Message { get; set; }
	}

	/// <summary>
	/// Represents an error from a Visualsoft response
	/// </summary>
	public class Error
	{
		/// <summary>
		/// The error text is the element's text content.
		/// </summary>
		[XmlText]
		public String Message { get; set; }

		/// <summary>
		/// Returns Message directly, so it is null when the element had no text.
		/// </summary>
		public override string ToString()
		{
			return Message;
		}
	}
}
