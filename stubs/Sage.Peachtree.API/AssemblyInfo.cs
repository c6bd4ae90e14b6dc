// The COM stand-in (stubs/Interop.PeachwServer) works on the same company store.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Interop.PeachwServer")]
