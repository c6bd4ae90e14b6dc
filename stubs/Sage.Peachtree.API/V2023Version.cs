// The file version of the Sage 50 US 2023.0 SDK assembly that this stand-in takes the place of; the 2023.0
// connector (Quaberia.ERP.Sage50USV2023_0) runs only when the SDK files of that version are installed.
[assembly: System.Reflection.AssemblyFileVersion("2023.0.0.222")]
