using System.Linq;
using Quaberia.SAAS.QuickBooksOnline.Objects;

namespace Quaberia.SAAS.QuickBooksOnline.Extensions
{
	/// <summary>
	/// Checks of a field's value before a record is sent; an empty value passes every check but
	/// CheckNotEmpty.
	/// </summary>
	public static class ValidationExtensions
	{
		public static ValidationResult CheckNotEmpty(this string value, string fieldName)
		{
			return Result(!string.IsNullOrEmpty(value), $"{fieldName} is required.");
		}

		public static ValidationResult CheckLength(this string value, string fieldName, int maximumLength)
		{
			return Result(value == null || value.Length <= maximumLength, $"{fieldName} has a maximum length of {maximumLength} characters.");
		}

		/// <summary>
		/// Fails when the value holds any of the characters given.
		/// </summary>
		public static ValidationResult CheckCharacters(this string value, string fieldName, string invalidCharacters)
		{
			return Result(value == null || value.IndexOfAny(invalidCharacters.ToCharArray()) < 0, $"{fieldName} cannot contain {string.Join(" or ", invalidCharacters.Select(c => $"\"{c}\""))}.");
		}

		private static ValidationResult Result(bool success, string message)
		{
			var result = new ValidationResult() { Success = success };

			if (!success)
			{
				result.Messages.Add(message);
			}

			return result;
		}
	}
}
