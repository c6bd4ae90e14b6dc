/*
 * Sets up the advance receipt import task with its name and default success and fail file names.
 * Each run passes the input file, those two files and the PreventDuplicates setting to a new
 * ImportAdvanceReceiptsRuntime and returns what it produces.
 */
using System;

using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

using Sage.Peachtree.API;
using Sage.Peachtree.API.Collections.Generic;

using Quaberia.ERP.Sage50US.Extensions;
using Quaberia.ERP.Sage50US.Lookups;

namespace Quaberia.ERP.Sage50US.Tasks
{
	public class ImportAdvanceReceipts : BaseImportDocument
	{
		public ImportAdvanceReceipts() : base()
		{
			Name = "Import Advance Receipts";
			SuccessFile.Value = "sage_50_us_import_advance_receipts_success.xml";
			FailFile.Value = "sage_50_us_import_advance_receipts_fail.xml";
		}

		protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			var runtime = new ImportAdvanceReceiptsRuntime()
			{
				InputFile = this.InputFile,
				SuccessFile = this.SuccessFile,
				FailFile = this.FailFile,
				PreventDuplicates = this.PreventDuplicates
			};

			return runtime.Run(this, progress, log, input);
		}
	}
}
