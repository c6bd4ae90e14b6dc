// Stand-in for the Sage 50 Canada SDK (Sage_SA.SDK): carries the file version that the 2024.1 connector checks is installed.
[assembly: System.Reflection.AssemblyFileVersion("31.10.0.1")]
