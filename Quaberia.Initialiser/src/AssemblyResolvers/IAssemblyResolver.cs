/*
 * Declares the check-then-load contract that Program's resolve handler applies to each registered
 * resolver in turn.
 */
using System;
using System.Reflection;

namespace Quaberia.Initialiser.AssemblyResolvers
{
    internal interface IAssemblyResolver
    {
        #region Interface Methods

        bool CanResolve(ResolveEventArgs args);
        Assembly Resolve(ResolveEventArgs args);

        #endregion Interface Methods
    }
}
