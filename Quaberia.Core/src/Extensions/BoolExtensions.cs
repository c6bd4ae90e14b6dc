/*
 * Tests a nullable bool for one specific value; null counts as neither true nor false, so both
 * checks return false for it.
 */
namespace Quaberia.Core.Extensions
{
    public static class BoolExtensions
    {
        public static bool HasValueAndValueIsTrue(this bool? nullableBooleanToCheck)
        {
            return nullableBooleanToCheck.HasValue && nullableBooleanToCheck.Value == true;
        }

        public static bool HasValueAndValueIsFalse(this bool? nullableBooleanToCheck)
        {
            return nullableBooleanToCheck.HasValue && nullableBooleanToCheck.Value == false;
        }
    }
}
