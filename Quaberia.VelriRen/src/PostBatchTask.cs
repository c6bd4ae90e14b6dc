/*
 * Single-call accounting task that sends method UpdateBatch with the batch id held under
 * Consts.BATCH_ID and, when one is given, a list of GL entry ids read as text from GlEntryIds.
 * Unlike PostBatch it reads no file; the ids go out exactly as entered.
 */
using System;
using System.ComponentModel;
using System.Text;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Objects;

namespace Quaberia.VelriRen
{
	[TaskAttribute("Create Accounting Batch", "Workflow")]
	[Serializable]
	public class PostBatchTask : SingleCallBaseAccountingInterface
	{
		private const string UpdateBatch_Method = "UpdateBatch";
		
		[Category("Velriren Settings")]
		[DisplayName("GL Entry IDs")]
		[Description("Optional comma separated list of entry ids to notify in the batch.")]
		public QuaberiaObject GlEntryIds { get; set; }

		#region Constructor
		[Description("The updating process assigns the batch id to each of the GL entries that were exported. This will indicate that they have been batched and they will no longer appear in the unposted invoices/ expenses lists. The user must have Edit Level security access to update a batch.")]
		public PostBatchTask() : base("post_batch")
		{
			Name = Consts.Tasks.CreateAccountingBatch;
			GlEntryIds = new QuaberiaObject(QuaberiaObjectType.StaticValue);
		}

		#endregion

		protected override string GetParamList()
		{
			var paramList = new StringBuilder();
			paramList.Append("&paramList=GLBatchID_");
			paramList.Append(Parent.Variables.Search(Quaberia.VelriRen.Consts.BATCH_ID));

			// The value is appended unchanged, so it must already be comma separated; for example
			// "11,12" gives "|GLEntryRecIDList_11,12", and a null or empty value leaves the part
			// out.
			var entryIds = QuaberiaObjectHelper.GetObjectValue(GlEntryIds, true, true, false);

			if (! string.IsNullOrEmpty(entryIds))
			{
				paramList.Append("|GLEntryRecIDList_");
				paramList.Append(entryIds);
			}

			return paramList.ToString();
		}

		/// <summary>
		/// Returns the same method name that PostBatch sets in its constructor.
		/// </summary>
		protected override string Method()
		{
			return UpdateBatch_Method;
		}
	}
}
