// Stands in for Sage.SBD.ACS.Framework.DataTypes of the Sage 50 US 2023.0 SDK: the connector calls nothing in it, and checks only that
// the file is installed with the version of that SDK.
[assembly: System.Reflection.AssemblyFileVersion("3.3.1.18")]
