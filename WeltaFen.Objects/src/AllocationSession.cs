using System;
namespace WeltaFen.Objects
{
	/// <summary>
	/// Allocation header for one account; serializable because Company.Clone copies the whole graph
	/// through BinaryFormatter.
	/// </summary>
	[Serializable]
	public class AllocationSession : BaseObject
	{
				/// <summary>
				/// Gets or sets allocationDate.
				/// </summary>
				/// <value>The allocationDate.</value>
        public DateTime? AllocationDate { get; set; }

				/// <summary>
				/// Gets or sets accountReference.
				/// </summary>
				/// <value>The accountReference.</value>
        public string AccountReference { get; set; }

				/// <summary>
				/// Gets or sets allocationType.
				/// </summary>
				/// <value>The allocationType.</value>
        public AllocationType AllocationType { get; set; }

        /// <summary>
        /// A list of allocation transactions which are used in the allocation session.
        /// </summary>
        public AllocationTransactionCollection AllocationTransactions { get; set; }

		public AllocationSession()
		{
            // Starts with an empty list so callers can add transactions at once, but the setter
            // can still put null here.
            AllocationTransactions = new AllocationTransactionCollection();
        }

        /// <summary>
        /// Clears the validation errors the member fields and of all child components.
        /// </summary>
        public override void ClearMyErrorsAndRelatedObjectErrors()
        {
            base.ClearMyErrorsAndRelatedObjectErrors();
            // Guards against a null list assigned through the setter; the session's own Errors are
            // cleared by the base method above.
            if (AllocationTransactions != null)
            foreach (AllocationTransaction allocationTransaction in AllocationTransactions)
            {
                // Each child clears its own errors, and any nested children through its override.
                allocationTransaction.ClearMyErrorsAndRelatedObjectErrors();
            }
        }
	}
}
