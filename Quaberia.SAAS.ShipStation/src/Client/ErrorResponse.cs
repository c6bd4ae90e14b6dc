using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Quaberia.SAAS.ShipStation.Client
{
	/// <summary>
	/// Represents a model state error response
	/// </summary>
	public class ErrorResponse
	{
		/// <summary>
		/// Gets or Sets Message
		/// </summary>
		public string Message { get; set; }

		/// <summary>
		/// Gets or Sets ModelState
		/// </summary>
		public Dictionary<string, List<string>> ModelState { get; set; }

		/// <summary>
		/// ToString()
		/// </summary>
		/// <returns>The message followed by the field errors</returns>
		public override string ToString()
		{
			// A null Message starts the builder empty.
			var errorText = new StringBuilder(this.Message);
			if (this.ModelState != null)
			{
				// Each field goes on its own indented line with its messages comma-joined. Message
				// "Bad" plus sku:[required, too long] gives "Bad\n    Field: sku - required, too
				// long".
				foreach (var state in this.ModelState)
				{
					errorText.AppendLine();
					errorText.Append("    "); errorText.AppendFormat("Field: {0} - ", state.Key);
					errorText.Append(string.Join(", ", state.Value));
				}
			}
			return errorText.ToString();
		}
	}

}
