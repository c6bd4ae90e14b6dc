// Stand-in for EdiFabric.Validators (which no registry serves): the vendor-portal EDI tasks only
// check that this file is installed in the program folder; the checks run in EdiFabric.Framework.
[assembly: System.Reflection.AssemblyTitle("EdiFabric.Validators")]
