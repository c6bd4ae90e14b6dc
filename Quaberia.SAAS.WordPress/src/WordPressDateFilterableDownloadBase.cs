/*
 * Adds an incremental "after" date filter to WordPress downloads and moves the Export From date
 * forward to the newest record date seen. The newest date is tracked in a working field during the
 * run and is written back only if LastResult.Success() holds afterwards; otherwise the next run
 * requests the same window again.
 */
using RestSharp;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SAAS.WordPress.Client.Objects;
using Quaberia.SAAS.WordPress.Interface;

namespace Quaberia.SAAS.WordPress
{
	public abstract class WordPressDateFilterableDownloadBase<T> : WordPressDownloadBase<T> where T : BaseWordPressObject, IHasDate
	{
		private DateTime _workingDownloadFrom;

		[Category("Export Settings")]
		[DisplayName("Export All")]
		[Description("Set to true to download all records, or false to only export new ones.")]
		public bool DownloadAll { get; set; }
		[Category("Export Settings")]
		[DisplayName("Export From")]
		[Description("The date to export new records from. Updates automatically each time the task runs.")]
		public DateTime DownloadFrom { get; set; }

		public WordPressDateFilterableDownloadBase(string defaultOutputFile) : base(defaultOutputFile)
		{
			this.DownloadAll = false;
			this.DownloadFrom = DateTime.Now;
		}

		protected override QuaberiaObject RunWordPressInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			this._workingDownloadFrom = this.DownloadFrom;
			var output = base.RunWordPressInternal(progress, log, input);

			if (this.LastResult.Success())
			{
				this.DownloadFrom = this._workingDownloadFrom;
			}

			return output;
		}

		protected override List<Parameter> GetAdditionalParameters()
		{
			var list = base.GetAdditionalParameters();

			// Uses DownloadFrom rather than the working value, and runs once before paging, so
			// dates found during the run never change the current query. Dates before 1970 send no
			// filter.
			if (!this.DownloadAll && this.DownloadFrom >= new DateTime(1970, 1, 1))
			{
				list.Add(new QueryParameter("after", this.DownloadFrom.ToString("yyyy-MM-ddTHH:mm:ss", System.Globalization.CultureInfo.InvariantCulture), true));
			}

			return list;
		}

		protected override void ProcessRecord(T record)
		{
			// Records without a date leave the high-water mark unchanged.
			if (record.date.HasValue)
			{
				if (record.date.Value > this._workingDownloadFrom)
				{
					this._workingDownloadFrom = record.date.Value;
				}
			}

			base.ProcessRecord(record);
		}
	}
}
