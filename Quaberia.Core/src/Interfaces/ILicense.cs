namespace Quaberia.Core.Interfaces
{
    /// <summary>
    /// Marks a task whose use falls under the licence of its component.
    /// </summary>
    public interface ILicense
    {
    }
}
