namespace Quaberia.Core.Interfaces
{
    using System;
    using System.Reflection;

    /// <summary>
    /// Contract with an assembly resolver
    /// </summary>
    public interface IAssemblyResolver
    {
        /// <summary>
        /// Checks whether the specified arguments can be resolved
        /// </summary>
        /// <param name="args">The arguments to check</param>
        /// <returns>True if the assembly can be resolved</returns>
        bool CanResolve(ResolveEventArgs args);

        /// <summary>
        /// Resolves the specific arguments
        /// </summary>
        /// <param name="args">The arguments to resolve</param>
        /// <returns>The assembly or null if it cannot be resolved</returns>
        Assembly Resolve(ResolveEventArgs args);
    }
}
