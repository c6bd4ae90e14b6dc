/*
 * These are integer ids held in UIBase.Control, cast to int to pick a dialog control.
 */
namespace Quaberia.Sage.UI.Sage50.Objects
{
    public enum ControlsEnum
    {
        OrderNo = 1551,
        AccountName = 1007,
        AccountNo = 1008
    }
}
