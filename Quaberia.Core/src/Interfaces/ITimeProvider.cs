/*
 * Abstraction over the current time, returned as a DateTime by Now.
 */
namespace Quaberia.Core.Interfaces
{
    using System;

    public interface ITimeProvider
    {
        DateTime Now();
    }
}
