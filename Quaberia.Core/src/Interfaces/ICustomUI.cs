/*
 * Contract for a custom user interface started through a single Run call.
 */
namespace Quaberia.Core.Interfaces
{
    public interface ICustomUI
    {
        void Run();
    }
}
