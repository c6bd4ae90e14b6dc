/*
 * Collects OData query options for a list call: selected fields, filter, ordering, paging through
 * Top and Skip, expansions and a count flag. Select and Expand start as empty lists, so callers
 * can add to them without null checks. ToString gives a readable summary that covers only fields,
 * filter and ordering.
 */
using System.Collections.Generic;
using System.Text;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Objects
{
	public class ODataParameters
	{
        public List<string> Select { get; set; }
		public string Filter { get; set; }

		public string OrderBy { get; set; }
		public OrderEnum OrderDirection { get; set; }

		/// <summary>
		/// Nullable so that an unset value stays apart from an explicit zero.
		/// </summary>
		public int? Top { get; set; }
		public int? Skip { get; set; }

		public List<string> Expand { get; set; }

		public bool Count { get; set; }
		
        public ODataParameters()
		{
			this.Select = new List<string>();
			this.Expand = new List<string>();
		}

		public override string ToString()
		{
			var str = new StringBuilder();

            if (Select != null && Select.Count > 0)
			{
				str.Append("Fields: ");
                str.AppendLine(string.Join(", ", Select));
			}
			if (!string.IsNullOrEmpty(Filter))
			{
				str.Append("Filter: ");
				str.AppendLine(Filter);
			}

			if (!string.IsNullOrEmpty(OrderBy))
			{
				// OrderDirection prints as its enum name; OrderBy "number" gives "Ordered by
				// number" followed by that name.
				str.AppendFormat("Ordered by {0} {1}\n", OrderBy, OrderDirection);
			}

			// TrimEnd drops the trailing line break, and an instance with none of these set yields
			// an empty string.
			return str.ToString().TrimEnd();
		}
	}
}
