using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Quaberia.Common.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.ChannelAdvisor.CA_Inventory;

namespace Quaberia.Ecommerce.ChannelAdvisor
{
	/// <summary>
	/// Updates multiple inventory items based off their item quantity and/or price.
	/// </summary>
	[Serializable]
	[Task("Update Inventory", "Workflow")]
	[HelpLink("channel-advisor/inventory-updates.html")]
	public class UpdateInventory : BaseTask
	{
		/// <summary>
		/// The file containing the list of the inventory items to update.
		/// </summary>
		[Category("File Settings"), DisplayName("Input File"), Description("The file containing the list of the inventory items to update.")]
		public QuaberiaObject InputFile { get; set; }

		/// <summary>
		/// The file the results of the updates will be written to.
		/// </summary>
		[Category("File Settings"), DisplayName("Output File"), Description("The file the results of the updates will be written to.")]
		public QuaberiaObject OutputFile { get; set; }

		private int m_PageSize;
		/// <summary>
		/// The amount of inventory items that will be uploaded per update call.
		/// </summary>
		[Category("File Settings"), DisplayName("Page Size"), Description("The amount of inventory items that will be uploaded per update call.")]
		public int PageSize
		{
			get
			{
				return m_PageSize;
			}
			set
			{
				// Out-of-range values are replaced by the default, not clamped: 0 or 5000 both
				// become 200.
				m_PageSize = value > 1000 || value < 1 ? 200 : value;
			}
		}

		public UpdateInventory()
		{
			Name = "Update Inventory";
			PageSize = 200;
			InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
			OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "channel_advisor_update_inventory_output.xml");
		}

		/// <summary>
		/// Sends the input items to the inventory service one page per call and writes every
		/// returned response to the output file. On a failed connection or any exception it returns
		/// an empty virtual file instead of the output file.
		/// </summary>
		protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			var returns = new QuaberiaObject(QuaberiaObjectType.FileValue);
			if (Connect())
			{
				try
				{
					var responseSerializer = new XmlSerializer(typeof(UpdateInventoryItemResponse));
					var inventoryService = CreateInventoryService();
					var outputSettings = new System.Xml.XmlWriterSettings
					{
						Indent = true,
						Encoding = RunTime.DefaultEncoding,
						CloseOutput = true,
						CheckCharacters = false
					};
					using (var inputStream = InputFile.OpenRead("Input File"))
					{
						using (var outputStream = OutputFile.OpenWrite("Output File"))
						{
							// CloseOutput is set, so disposing this writer also closes
							// outputStream.
							using (var outputWriter = System.Xml.XmlWriter.Create(outputStream, outputSettings))
							{
								// Deserialize the file into a list of InventoryItemQuantityAndPrice objects.
								var itemsToUpdate = SerializeStreamHelper.Deserialize<List<InventoryItemQuantityAndPrice>>(inputStream);

								outputWriter.WriteStartElement("ArrayOfUpdateInventoryItemResponse"); // Start the array header.
								outputWriter.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance"); // Write the XML attribute xsi
								outputWriter.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema"); // Write the XML attribute xsd
								
								InCount = itemsToUpdate.Count;//save the input count
								float inputCount = InCount;
								// Ceiling division: 450 items at page size 200 gives 2 + 1 = 3
								// pages. An empty list gives 0 pages, so no service call is made.
								var pageCount = (itemsToUpdate.Count / PageSize)
								                + (itemsToUpdate.Count%PageSize != 0 ? 1 : 0);
								var processCount = 0;
								var completedRecordsCount = 0;
								// Loop through the pages of items to update.
								for (var pageIndex = 0; pageIndex < pageCount; pageIndex++)
								{
									// processCount advances once per page in step with pageIndex,
									// so page 2 skips 400 items.
									var itemsToUpdatePage = itemsToUpdate
										.Skip(processCount*PageSize) // Skip to the proper starting index.
										.Take(PageSize); // Take the page size.
									var results = inventoryService.UpdateInventoryItemQuantityAndPriceList(AccountId, itemsToUpdatePage.ToArray()).ResultData;
									for (int resultIndex = 0; resultIndex < results.Length; resultIndex++)
									{
										var updateResponse = results[resultIndex];
										responseSerializer.Serialize(outputWriter, updateResponse);
										completedRecordsCount++;
										// Counts responses returned, so OutCount can differ from
										// InCount if the service returns fewer results.
										OutCount++;//increment the out count
									}
									processCount++;
									// inputCount is a float so the division isn't truncated: 200
									// of 450 gives 44.
									progress.Update(Convert.ToInt32((completedRecordsCount/inputCount)*100));
								}
							}
						}
					}
					// Set only after the writers are disposed, so the output is complete before
					// the file is returned.
					LastResult = ResultCode.Success;
					returns = OutputFile.ToTaskReturnFile();
				}
				catch (Exception ex)
				{
					log.Error(ex);
					ErrorCount++;
					LastResult = ResultCode.Fail;
				}
			}
			else
			{
				log.Error("Unable to connect to Channel Advisor.");
				LastResult = ResultCode.ConnectionFailed;
			}
			return returns;
		}

		private static InventoryService CreateInventoryService()
		{
			return new InventoryService
			{
				APICredentialsValue = new APICredentials
				{
					DeveloperKey = "YOUR_DEVELOPER_KEY",
					Password = "YOUR_PASSWORD"
				}
			};
		}
	}
}
