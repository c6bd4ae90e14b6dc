/*
 * A BaseResult whose + operator merges two validation outcomes, ANDing their success flags and
 * concatenating their messages, first then second.
 */
using Intuit.Ipp.Data;
using System.Collections.Generic;
using Quaberia.Core.Interfaces;

namespace Quaberia.SAAS.QuickBooksOnline.Objects
{
	public class ValidationResult : BaseResult
	{
		public static ValidationResult operator +(ValidationResult v1, ValidationResult v2)
		{
			ValidationResult result = new ValidationResult();

			if (v1 != null && v2 != null)
			{
				result.Success = v1.Success & v2.Success;

				CopyMessages(result.Messages, v1.Messages);
				CopyMessages(result.Messages, v2.Messages);
			}
			else if (v1 != null)
			{
				// With one operand null, the other instance itself is returned rather than a copy;
				// with both null the result is a new instance with Success false and no messages.
				result = v1;
			}
			else if (v2 != null)
			{
				result = v2;
			}

			return result;
		}

		private static void CopyMessages(List<string> m1, List<string> m2)
		{
			if (m1 != null && m2 != null && m2.Count > 0)
			{
				m1.AddRange(m2);
			}
		}
	}
}
