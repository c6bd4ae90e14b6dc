using System;
using System.Collections.Generic;

namespace WeltaFen.Objects
{
    /// <summary>
    /// Summary description for BatchCollection.
    /// </summary>
    public class BatchCollection : BaseCollection<Batch>
    {
        /// <summary>
        ///  Gets the total quantity of the batches.
        /// </summary>
        public decimal Quantity
        {
            get
            {
                // Only positive quantities count; zero and negative batches are ignored. For
                // example 5, -2 and 3 total 8.
                decimal quantity = new decimal();
                foreach (Batch batch in List)
                {
                    if(batch.Quantity > decimal.Zero)
                        quantity += batch.Quantity;
                }
                return quantity;
            }
        }

		/// <summary>
		/// Gets the type of the first batch.
		/// </summary>
		public TraceableTypeEnum Type
		{
			get
			{
				// Empty collection reports NonTraceable.
				TraceableTypeEnum type = TraceableTypeEnum.NonTraceable;

                foreach (Batch batch in List)
				{
					// Only the first batch decides the type; later batches with other types are
					// not checked.
					type = batch.Type;

					break;
				}

				return type;
			}
		}
	}
}
