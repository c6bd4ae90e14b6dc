/*
 * Downloads every page of a resource into the company container and serializes that container to
 * the output file. RunSageOneInternal gets the target list from GetCollection and requests pages
 * in turn with the parameters from GetParameters. Each record passes through ProcessRecord before
 * it is stored, and progress follows the total the service reports. The container is serialized
 * once paging ends, whether it ends by finishing or by cancellation.
 */
using System;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Linq;

using Quaberia.Common.Serialization;
using Quaberia.Core.Objects;
using Quaberia.Core.Extensions;
using WeltaFen.SageOne.Api.Objects;

namespace WeltaFen.SageOne
{
	public abstract class SageOneBaseExport<T>: SageOneBase<T>
		where T: Api.Objects.BaseSageOneObject, new()
	{
		#region Sage Business Cloud Accounting Settings
		[DisplayName("Items Per Page")]
		[Description("Specify the number of items to download per page.")]
		[Category("Sage Business Cloud Accounting Settings")]
		public Int32 ItemsPerPage {get;set;}
		#endregion

		#region Export Settings
		#region Output File
		[DisplayName("Output File")]
		[Description("The file to save the exported records to.")]
		[Category("Export Settings")]
		public QuaberiaObject OutputFile {get;set;}
		#endregion
		#endregion

		public SageOneBaseExport(string resource)
		{
			// Default page size, sent as items_per_page by GetBaseExportParameters.
			this.ItemsPerPage = 20;
			this.OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"sage_one_export_{resource}.xml");
		}

		protected NameValueCollection GetBaseExportParameters()
		{
			return new NameValueCollection
			{
				{ "nested_attributes", "all" },
				{ "show_legacy_id", "true" },
				{ "items_per_page", ItemsPerPage.ToString() },
				{ "attributes", "all" },
			};
		}

		#region Base Template Methods
		protected virtual NameValueCollection GetParameters() {return GetBaseExportParameters();}
		protected virtual void ProcessRecord(T record) {record.external_id = Quaberia.Core.RunTime.Truth.GetExternalId(record, record.id, this.Parent.Id);}
		#endregion

		#region Overridden Methods
		protected override QuaberiaObject RunSageOneInternal()
		{
			// all is the list GetCollection returns for SageOneCompany, and that container is what
			// gets serialized after paging.
			var all = GetCollection(SageOneCompany);
			using (var stream = OutputFile.OpenWrite("Output File"))
			{
				ListResponse<T> responses;
				var page = 0;
				do
				{
                    // Cancellation is checked before each page request; the records collected so
                    // far are still serialized, and the result becomes Cancelled.
                    if(this.Parent.Progress.Cancelled) break;
					// The page index increases on each pass; paging stops when the collected count
					// reaches the total the service reports, or when a page comes back empty.
					responses = this.Client.Get<ListResponse<T>>(GetResource(), GetParameters(), page++);
					// ProcessRecord runs before the items are added, so the stored records already
					// carry their external_id.
					foreach(var obj in responses.items) ProcessRecord(obj);
					all.AddRange(responses.items);
					// total.Value throws if the service returns no total, and that failure is
					// handled by the base run.
					this.InCount = responses.total.Value;
					if(InCount > 0)
					{
						// Example: 40 collected of a total of 95 gives 42 percent; Math.Min caps
						// the figure at 100 if more records arrive than the total.
						var percentage = (Int32)(((Single)all.Count / (Single)InCount) * 100);
						this.Parent.Progress.Update(Math.Min(percentage, 100));
					}
                    
				} while(all.Count < InCount && responses.items.Count > 0);
                SerializeStreamHelper.Serialize(stream, SageOneCompany);
			}
		
			Parent.Log.Debug($"Exported {all.Count} records from {"Sage Business Cloud Accounting"}.");
            this.OutCount = all.Count;
            // A cancelled run still writes a partial file and returns it, but reports Cancelled
            // instead of Success.
            this.LastResult = this.Parent.Progress.Cancelled ? ResultCode.Cancelled : ResultCode.Success;
			return OutputFile.ToTaskReturnFile();
		}
		#endregion
	}
}
