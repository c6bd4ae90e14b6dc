/*
 * Two operators, And (0) and Or (1); the default is And.
 */
namespace Quaberia.ERP.SageIntacct.Enums
{
    public enum OperatorType
    {
        And,
        Or
    }
}
