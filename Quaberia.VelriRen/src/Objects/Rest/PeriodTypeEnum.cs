/*
 * Period selector: Current, Future, Both, or Undefined when none applies.
 */
namespace Quaberia.VelriRen.Objects.Rest
{
    public enum PeriodTypeEnum
    {
        Current,
        Future,
        Both,
        Undefined
    }
}
