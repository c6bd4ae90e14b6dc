/*
 * Runs one configured HTTP call as a workflow task and returns the response body, either as a
 * static value or as a reference to a written output file. RunInternal takes an upload path for
 * POST, PUT, DELETE and PATCH and a download path for every other method. Each path goes through a
 * helper that builds a fresh client with the configured headers and, on WebException, calls itself
 * again with one fewer retry. When retries run out, ProcessException flags the failure in shared
 * fields and returns any error body, so the run ends as Fail without throwing; other exceptions
 * reach the catch in RunInternal.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Xml.Serialization;

using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.TypeConverters;

namespace Quaberia.Internet.Http
{
	[Serializable]
	[SystemAttribute(Core.Consts.SystemType.Web, "HTTP")]
	[TaskAttribute("HTTP Task", Core.Consts.TaskType.Workflow)]
	[HelpLink("http-rest/http-task.html")]
	public class HttpTask : HttpBaseClass
	{
		#region Fields
		/// <summary>
		/// Result handed back by RunInternal; replaced by a static value or an output-file
		/// reference during the run.
		/// </summary>
		[XmlIgnore]
		[Browsable(false)]
		private QuaberiaObject _rtnVal;

		/// <summary>
		/// Logger of the current run, kept so the upload and download helpers can log without
		/// taking it as a parameter.
		/// </summary>
		[XmlIgnore]
		private ILog _log;

		/// <summary>
		/// Set by ProcessException once a request has failed with no retries left; RunInternal
		/// reads it to choose Fail over Success.
		/// </summary>
		[XmlIgnore]
		private bool _failFlag;
		#endregion

		#region Properties

		[Category("HTTP Settings")]
		[DisplayName("Header Values")]
		[Description("Enter the values for any HTTP Headers you need to set")]
		[TypeConverter(typeof(VariableCollectionTypeConverter))]
		public List<Variable> HeaderValues { get; set; }

		/// <summary>
		/// Read only by the upload methods; any entry here makes the call a form post instead of a
		/// raw string upload.
		/// </summary>
		[Category("HTTP Settings")]
		[DisplayName("Form Values")]
		[Description("If you are emulating a form post, you can use this collection to enter the form variables")]
		[TypeConverter(typeof(VariableCollectionTypeConverter))]
		public List<Variable> FormValues { get; set; }

		/// <summary>
		/// Form field name for the Input text; it is used only when both it and the Input text are
		/// non-empty.
		/// </summary>
		[Category("HTTP Settings")]
		[DisplayName("Contents Field")]
		[Description("If you are emulating a form post, enter the form variable name for the data specified in the Input setting.")]
		public QuaberiaObject ContentsField { get; set; }

		[Category("HTTP Settings")]
		[DisplayName("Input")]
		[Description("Enter the data or file to be sent via HTTP.")]
		public QuaberiaObject Input { get; set; }

		[Category("HTTP Settings")]
		[DisplayName("Output File")]
		[Description("Enter the name of the file to contain the results of the HTTP call")]
		public QuaberiaObject OutputFile { get; set; }

		[Category("HTTP Settings")]
		[DisplayName("Method")]
		[Description("Select the method type e.g. POST, GET, PATCH, PUT, DELETE")]
		public HttpMethod Method { get; set; }

		/// <summary>
		/// Extra attempts after a failure: 0 gives one attempt, the default 1 gives up to two.
		/// </summary>
		[Category("HTTP Settings")]
		[DisplayName("Retry Count")]
		[Description("The number of times to retry the underlying web connection on error")]
		public int Retries { get; set; }

		/// <summary>
		/// Only the upload methods read this; GET and other downloads never compress anything.
		/// </summary>
		[Category("HTTP Settings")]
		[DisplayName("Compress Input/Form Values")]
		[Description("Set to true to compress the data in the Input and Form Value settings before sending via HTTP POST, PATCH, PUT or DELETE")]
		public bool CompressData { get; set; }

		#endregion

		public HttpTask()
		{
			this.Name = "HTTP Task";
			this.HeaderValues = new List<Variable>();
			this.FormValues = new List<Variable>();
			this.ContentsField = new QuaberiaObject(QuaberiaObjectType.StaticValue);
			this.Input = new QuaberiaObject(QuaberiaObjectType.FileValue);
			this.OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
			this.Method = HttpMethod.GET;
			this.Retries = Consts.DefaultRetries;
			this.CompressData = false;
		}

		#region Methods

		/// <summary>
		/// Performs the HTTP request.
		/// </summary>
		protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			progress.Update(0);

			// Reset at the start of each run so no result or failure state from an earlier run
			// carries over.
			_rtnVal = new QuaberiaObject(QuaberiaObjectType.FileValue);
			_log = log;
			_failFlag = false;

			string outputFile = OutputFile;
			string url = Url;
			UriBuilder urlBuilder = new UriBuilder(url);
			url = urlBuilder.Uri.ToString();

			// get the string value representation of the enum value.
			string method = Enum.GetName(typeof(HttpMethod), this.Method);

			try
			{
				// GET, HEAD and any other value fall to the default branch, which never uses the
				// method name.
				switch (this.Method)
				{
					case HttpMethod.POST:
					case HttpMethod.PUT:
					case HttpMethod.DELETE:
					case HttpMethod.PATCH:
						#region UploadValues

						string contents = string.Empty;

						// read any input/request data that may have been provided
						if (Input.IsNotNullOrEmpty())
						{
							this.InCount = 1;
							// Input is read fully into memory with the runtime's default encoding,
							// not the task's EncodingType.
							using (Stream inStm = Input.OpenRead(nameof(Input)))
							using (StreamReader inStmReader = new StreamReader(inStm, RunTime.DefaultEncoding))
							{
								contents = inStmReader.ReadToEnd();
							}
						}

						string resp = string.Empty;

						// get any form values
						NameValueCollection nvc = new NameValueCollection();

						// NameValueCollection.Add keeps a repeated key as one entry holding
						// several values.
						foreach (Variable value in this.FormValues)
						{
							nvc.Add(value.Key, value.Value);
						}

						// add the contents value if provided
						if (!string.IsNullOrEmpty(ContentsField) && !string.IsNullOrEmpty(contents))
						{
							string field = ContentsField;
							nvc.Add(field, contents);
						}

						// use the appropriate method if a form submission is required
						if (nvc.Count > 0)
						{
							// Form values go as url-encoded pairs; without any, the Input text is
							// sent as is, even when empty.
							resp = UploadValues(url, method, nvc, this.Retries);
						}
						else
						{
							resp = UploadString(url, method, contents, this.Retries); // Upload the data
						}

						// With an output file, the response text is written there and a file
						// reference returned; otherwise the text itself is the result.
						if (OutputFile.HasValue)
						{
							using (Stream outStm = OutputFile.OpenWrite("Output File", false, null, true))
							using (StreamWriter outStmWriter = new StreamWriter(outStm, RunTime.DefaultEncoding))
							{
								outStmWriter.Write(resp);
							}

							_rtnVal = OutputFile.ToTaskReturnFile();
							OutCount = 1;
						}
						else
						{
							_rtnVal.Type = QuaberiaObjectType.StaticValue;
							_rtnVal.Value = resp;
						}

						#endregion
						break;
					default:
						#region DownloadValue
						if (OutputFile.HasValue)
						{
							// The response is streamed into the output file, and on a final
							// failure the error body is written there instead.
							DownloadFile(url, Retries);
							_rtnVal = OutputFile.ToTaskReturnFile();
							OutCount = 1;
						}
						else
						{
							_rtnVal.Type = QuaberiaObjectType.StaticValue;
							_rtnVal.Value = DownloadString(url, Retries);
						}
						#endregion
						break;
				}

				// Only indicate a result of OK if the request completed successfully
				if (_failFlag == true)
					this.LastResult = ResultCode.Fail;
				else
					this.LastResult = ResultCode.Success;
			}
			catch (Exception ex)
			{
				// Reached by failures other than WebException from the helpers, such as reading
				// Input or opening the output file.
				log.Error(ex);
				this.ErrorCount = 1;
				this.LastResult = ResultCode.Fail;
			}

			progress.Complete();

			return _rtnVal;
		}

		/// <summary>
		/// Called once per attempt, so each retry gets a new client with the same settings and
		/// headers.
		/// </summary>
		private QuaberiaWebClient CreateWebClientWithHeaders()
		{
			var client = CreateWebClient();

			foreach (Variable value in this.HeaderValues)
			{
				// Add rather than Set: a name already present keeps its value and gets this one
				// appended.
				client.Headers.Add(value.Key, value.Value);
			}

			return client;
		}

		/// <summary>
		/// Sends a form post to the specified URL.
		/// </summary>
		private string UploadValues(string address, string method, NameValueCollection values, int retries)
		{
			// Each form value, including any Input contents added under the contents field, is
			// logged at debug level.
			_log.Info($"Uploading {(this.DebugLoggingEnabled ? "the following " : string.Empty)}form values to: {address}");
                for (int i = 0; i < values.Count; i++)
				{
					 _log.Debug(string.Format("{0}: {1}", values.Keys[i], values.Get(i)));
				}

			string resp;
			try
			{
				// convert the specified response bytes to a string (utilising the configured encoding)
				QuaberiaWebClient client = CreateWebClientWithHeaders();
				byte[] respBytes = client.UploadValues(address, method, values, this.CompressData);
				resp = this.EncodingType.GetEncoding().GetString(respBytes);
			}
			catch (WebException ex)
			{
				if (retries > 0)
				{
					// The attempt number counts up against the configured Retries: with Retries 2,
					// the first failure logs attempt 1 of 2 and the second logs attempt 2 of 2.
					_log.Debug($"{ex.Message} Retrying request (attempt {Retries - retries + 1} of {Retries})");
					// Retries at once with no delay; the assignment passes the decremented count,
					// and the nested call's result becomes this call's result.
					resp = UploadValues(address, method, values, retries = retries - 1);
				}
				else
				{
					// With no retries left, the error body, or an empty string, becomes the
					// response and the failure is flagged rather than thrown.
					resp = ProcessException(ex);
					_log.Debug($"Request failed with no retries remaining");
				}
			}

			return resp;
		}

		/// <summary>
		/// Sends data to the specified URL.
		/// </summary>
		private string UploadString(string address, string method, string input, int retries)
		{
			_log.Info($"Uploading to: {address}");
			string resp;

			try
			{
				QuaberiaWebClient client = CreateWebClientWithHeaders();
				// The client decodes the reply here, so this path returns text directly rather
				// than bytes.
				resp = client.UploadString(address, method, input, this.CompressData);
			}
			catch (WebException ex)
			{
				if (retries > 0)
				{
					_log.Debug($"{ex.Message} Retrying request (attempt {Retries - retries + 1} of {Retries})");
					// Same retry scheme as UploadValues: one fewer retry, result passed back up.
					resp = UploadString(address, method, input, retries = retries - 1);
				}
				else
				{
					resp = ProcessException(ex);
					_log.Debug($"Request failed with no retries remaining");
				}
			}

			return resp;
		}

		/// <summary>
		/// Sends a request to the specified URL and saves the response body to the provided file.
		/// </summary>
		private void DownloadFile(string address, int retries)
		{
			_log.Info($"Downloading from: {address}");
			try
			{
				// build the response file
				QuaberiaWebClient client = CreateWebClientWithHeaders();
				using (Stream outStream = OutputFile.OpenWrite("Output File", false, null, true))
				using (Stream inStream = client.OpenRead(address))
				{
					// Copies the response stream into the file without holding the whole body in
					// memory.
					inStream.CopyTo(outStream);
				}
				OutCount = 1;
			}
			catch (WebException ex)
			{
				if (retries > 0)
				{
					_log.Debug($"{ex.Message} Retrying request (attempt {Retries - retries + 1} of {Retries})");
					DownloadFile(address, retries = retries - 1);
				}
				else
				{
					// Write any service error messages to the file
					try
					{
						// Any error while writing the error body is swallowed, so the logged
						// failure and fail flag still stand.
						using (Stream outStm = OutputFile.OpenWrite("Output File", false, null, true))
						using (StreamWriter outStmWriter = new StreamWriter(outStm, RunTime.DefaultEncoding))
						{
							outStmWriter.Write(ProcessException(ex));
						}
					}
					catch 
					{ }

					_log.Debug($"Request failed with no retries remaining");
				}
			}
		}

		/// <summary>
		/// Sends a request to the specified URL and retreives any response body.
		/// </summary>
		private string DownloadString(string address, int retries)
		{
			_log.Info($"Downloading from: {address}");
			string resp = string.Empty;

			try
			{
				QuaberiaWebClient client = CreateWebClientWithHeaders();
				// WebClient decodes with the response charset when given, otherwise with the
				// Encoding that CreateWebClient set from EncodingType.
				resp = client.DownloadString(address);
			}
			catch (WebException ex)
			{
				if (retries > 0)
				{
					_log.Debug($"{ex.Message} Retrying request (attempt {Retries - retries + 1} of {Retries})");
					resp = DownloadString(address, retries = retries - 1);
				}
				else
				{
					resp = ProcessException(ex);

					_log.Debug($"Request failed with no retries remaining");
				}
			}

			return resp;
		}

		/// <summary>
		/// Returns the response body from a WebException that occurred.
		/// </summary>
		private string ProcessException(WebException ex)
		{
			string resp = string.Empty;

			// Allow the WebResponse stream to be read and returned (if applicable)
			_failFlag = true;
			_log.Error(ex);
			this.ErrorCount = 1;
			try
			{
				// Response is null when no HTTP reply arrived, such as a timeout or an unresolved
				// host; the result then stays empty.
				if (ex.Response != null)
				{
					// This StreamReader uses UTF-8 with byte-order-mark detection, not the
					// configured EncodingType.
					using (StreamReader stmReader = new StreamReader(ex.Response.GetResponseStream()))
					{
						resp = stmReader.ReadToEnd();
					}
				}
			}
			catch
			{
				_log.Error("Unable to read error response.");
			}

			return resp;
		}
		#endregion
	}
}
