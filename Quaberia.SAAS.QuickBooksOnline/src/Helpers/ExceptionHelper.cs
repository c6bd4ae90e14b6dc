/*
 * Turns a QuickBooks Online SDK IdsException into a flat list of readable messages. When the
 * exception carries IdsError entries, each entry becomes one message; otherwise the exception's
 * own message and its inner exception's message are listed, and an inner IdsException is then
 * expanded recursively after them.
 */
using Intuit.Ipp.Exception;
using System.Collections.Generic;
using System.Text;
using Quaberia.Core.Extensions;

namespace Quaberia.SAAS.QuickBooksOnline.Helpers
{
	public static class ExceptionHelper
	{
		public static List<string> ProcessIdsException(IdsException ex)
		{
			List<string> messages = new List<string>();

			if (ex.InnerExceptions != null && ex.InnerExceptions.Count > 0)
			{
				foreach (IdsError error in ex.InnerExceptions)
				{
					StringBuilder sb = new StringBuilder();

					// Example: Message "Validation error" with Detail "Name missing" gives
					// "Validation error: Name missing".
					sb.AppendFormat("{0}: {1}", error.Message, error.Detail);

					if (!string.IsNullOrEmpty(error.Element))
					{
						sb.AppendFormat(" Element: {0}", error.Element);
					}

					if (error.InnerException != null)
					{
						sb.AppendLine();
						sb.Append(error.InnerException.Message);
					}

					messages.Add(sb.ToString());
				}
			}
			else
			{
				messages.Add(ex.Message);

				if (ex.InnerException != null)
				{
					messages.Add(ex.InnerException.Message);

					if (ex.InnerException is IdsException)
					{
						messages.AddRange(ProcessIdsException((IdsException)ex.InnerException));
					}
				}
			}

			return messages;
		}
	}
}
