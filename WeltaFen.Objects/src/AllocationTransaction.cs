using System;
namespace WeltaFen.Objects
{
	/// <summary>
	/// Serializable so Company.Clone can copy sessions, which hold these, through BinaryFormatter.
	/// </summary>
	[Serializable]
	public class AllocationTransaction : BaseObject
	{
		/// <summary>
		/// A public parameterless constructor is needed for XML serialization.
		/// </summary>
		public AllocationTransaction()
		{
		}

        /// <summary>
        /// Gets or sets transactionNumber.
        /// </summary>
        /// <value>The transactionNumber.</value>
        public string TransactionNumber { get; set; }

        /// <summary>
        /// Gets or sets reference.
        /// </summary>
        /// <value>The reference.</value>
        public string Reference { get; set; }

        /// <summary>
        /// Gets or sets the second reference.
        /// </summary>
        /// <value>The second reference.</value>
        public string SecondReference { get; set; }

        /// <summary>
        /// Gets or sets value.
        /// </summary>
        /// <value>The value.</value>
        public double? Value { get; set; }

        /// <summary>
        /// Gets or sets allocationValue.
        /// </summary>
        /// <value>The allocationValue.</value>
        public double? AllocationValue { get; set; }

				/// <summary>
				/// Gets or sets transactionType.
				/// </summary>
				/// <value>The transactionType.</value>
        public TransactionType TransactionType { get; set; }

        /// <summary>
        /// Gets or sets transactionDate.
        /// </summary>
        /// <value>The transactionDate.</value>
        public DateTime? TransactionDate { get; set; }

        /// <summary>
        /// Creates a transaction from the the AllocationTransaction
        /// </summary>
        /// <returns></returns>
        public Transaction ToTransaction()
        {
            // Only identity, references and type are carried over; Value, AllocationValue,
            // TransactionDate and TransactionNumber are not copied into the new Transaction.
            return new Transaction {Id = this.Id, UniqueId = this.UniqueId, Reference = this.Reference, SecondReference = this.SecondReference, TransactionType = this.TransactionType};
        }
	}
}
