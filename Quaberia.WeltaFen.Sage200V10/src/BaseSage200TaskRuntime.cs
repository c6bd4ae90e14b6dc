using System;
using System.Linq;

using Sage.Accounting.Purchasing;
using Sage.Common.DataAccess;

using WeltaFen.Objects;
using WeltaFen.Sage200V10.Helpers;
using Quaberia.Core;
using Quaberia.Core.Connections;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Sage.Accounting.Exceptions.Common;
using Sage.Accounting.Exceptions.Financials;
using Sage.Accounting.Projects.AnalysisCodes;
using Sage.Accounting.Projects;
using System.ComponentModel.Design;
using Sage.Accounting.Manufacturing.StockStatus;

namespace WeltaFen.Sage200V10
{
	[Serializable]
	public abstract class BaseSage200TaskRuntime
	{
		#region "     -----     Properties     -----     "

		/// <summary>
		/// A connection to the Sage database.
		/// </summary>
		public Sage200Company Company { get; private set; }

		/// <summary>
		/// The connection point used to retrieve the connection to the Sage instance.
		/// </summary>
		public ConnectionPointer<Sage200Company> ConnectionPointer{ get; set; }

		/// <summary>
		/// The workflow this task belongs to.
		/// </summary>
		public Workflow Parent { get; set; }

		/// <summary>
		/// The result code from the last process carried out by this task.
		/// </summary>
		public ResultCode LastResult { get; set; }

		/// <summary>
		/// The total number of objects in the input data. This will only be tracked by some tasks.
		/// You should not assume that this property will contain a valid value.
		/// </summary>
		public int InCount { get; set; }

		/// <summary>
		/// The total number of objects processed successfully. This will only be tracked by some tasks.
		/// You should not assume that this property will contain a valid value.
		/// </summary>
		public int OutCount { get; set; }

		/// <summary>
		/// The total number of erroring objects in during this tasks last process. 
		/// This will only be tracked by some tasks. You should not assume that this 
		/// property will contain a valid value.
		/// </summary>
		public int ErrorCount { get; set; }

		#endregion

		#region "     -----     Connection Methods     -----     "

		/// <summary>
		/// Connect to Sage
		/// </summary>
		/// <returns>A value indicating whether the connection was successful</returns>
		public bool Connect()
		{
			// Stays false when no connection is chosen, so callers get failure without an
			// exception.
			bool success = false;

			// Company is replaced on every call, so a failed lookup leaves it null rather than
			// keeping an earlier connection.
			Company = this.ConnectionPointer.GetConnection( Parent.ConnectionService);
			if( Company != null)
			{
				// The cast assumes every Sage200Company is a PersistentConnection; anything else
				// throws InvalidCastException here rather than returning false.
				success = ((PersistentConnection) Company).Connect( PersistentConnectionService.Instance, Parent.Log);
			}
			else
			{
				// The interpolated literal always produces the same fixed text. This branch only
				// logs; success stays false.
				Parent.Log.Error( $"No connection to {"Sage 200 v10 (2015)"} has been selected in the task settings.");
			}

			return success;
		}

		#endregion
	}
}
