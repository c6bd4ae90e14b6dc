/*
 * Translates a ComparisonEnum into the SOQL operator text that LookupField writes between a where
 * field's name and its value.
 */
namespace Quaberia.SAAS.SalesForce.Objects.ComplexObjectsV2
{
      public static class EnumExtensions
      {
            public static string GetOperator(this ComparisonEnum comparison)
            {
                  switch (comparison)
                  {
                        case ComparisonEnum.Equals:
                              return "=";

                        case ComparisonEnum.GreaterThan:
                              return ">";

                        case ComparisonEnum.GreaterThanOrEquals:
                              return ">=";

                        case ComparisonEnum.LessThan:
                              return "<";

                        case ComparisonEnum.LessThanOrEquals:
                              return "<=";

                        case ComparisonEnum.Like:
                              return "LIKE";

                        // A value with no case, such as an undefined cast number, yields null,
                        // which string formatting renders as empty text.
                        default:
                              return null;
                  }
            }
      }
}
