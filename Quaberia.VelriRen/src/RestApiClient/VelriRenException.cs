/*
 * An exception that carries a parsed API error body.
 */
using System;
using System.Text;

namespace Quaberia.VelriRen.RestApiClient
{
	public class VelriRenException : Exception
	{
		public ErrorResponse Response { get; private set; }

		public VelriRenException(ErrorResponse response)
		{
			this.Response = response;
		}

		/// <summary>
		/// When errors are present, the text is the top-level message, a colon and a newline. Then
		/// comes one indented line per error, with its field in brackets if set, e.g. "Invalid:"
		/// then "    Name required [Field: name]".
		/// </summary>
		public override string Message
		{
			get
			{
				StringBuilder message = new StringBuilder(Response.message);

				if (this.Response.errors != null && this.Response.errors.Count > 0)
				{
					message.AppendLine(":");

					foreach (Error error in Response.errors)
					{
						message.Append("    ");
						message.Append(error.message);

						if (!string.IsNullOrEmpty(error.field))
						{
							message.AppendFormat(" [Field: {0}]", error.field);
						}

						message.AppendLine();
					}
				}

				return message.ToString();
			}
		}
	}
}
