using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Microsoft.Win32;
using Quaberia.Tests.Shared;
using Xunit;

namespace Quaberia.Tests
{
    public class InitializeTests
    {
        [DllImport("libc")]
        private static extern int symlink(string target, string link);

        [Fact]
        public void InitializeLibrariesSkipsAnAbsentSage200AndMakesEachInstalledVersionLoadItsSdkFromItsInstall()
        {
            var bin = WorkflowHost.ProgramFolder;
            var folder = WorkflowHost.NewFolder("installs");
            // Sage 50 US: Peachtree250.ini under Common Files\Peach names the program folder, whose API folder holds
            // the SDK and its resolver. Mono takes the Windows path as relative to the working directory, checks its
            // folder with the backslashes as slashes and opens it as written: the folder answers to both.
            var peach = Path.Combine(folder, @"C:\Program Files (x86)\Common Files\Peach");
            symlink(Directory.CreateDirectory(Path.Combine(folder, "C:", "Program Files (x86)", "Common Files", "Peach")).FullName, peach);
            var sage50Api = Directory.CreateDirectory(Path.Combine(folder, "Peachtree", "API")).FullName;
            File.WriteAllLines(Path.Combine(peach, "Peachtree250.ini"), new[] { "[Peachtree]", "PROGRAMPATH=" + Path.GetDirectoryName(sage50Api) });
            // Sage 200: the client install folder, named in the registry, holds Sage.Common and the SDK.
            var sage200 = Directory.CreateDirectory(Path.Combine(folder, "Sage200")).FullName;
            foreach (var dll in new[] { "Sage.Peachtree.API.Resolver.dll", "Interop.PeachwServer.dll" }) File.Copy(Path.Combine(bin, dll), Path.Combine(sage50Api, dll));
            foreach (var dll in new[] { "Sage.Common.dll", "Sage.Accounting.dll" }) File.Copy(Path.Combine(bin, dll), Path.Combine(sage200, dll));

            var initializeLibraries = Assembly.LoadFrom(Path.Combine(bin, "Quaberia.exe")).GetType("Quaberia.App.Helpers.InitializeHelper")
                .GetMethod("InitializeLibraries", BindingFlags.NonPublic | BindingFlags.Static);
            var directory = Environment.CurrentDirectory;
            var mms = Registry.CurrentUser.CreateSubKey(@"Software\Sage\MMS");
            var previous = mms.GetValue("ClientInstallLocation");
            try
            {
                Environment.CurrentDirectory = folder;
                mms.DeleteValue("ClientInstallLocation", false);
                Task.Run(() => initializeLibraries.Invoke(null, null)).Wait();

                Assert.Equal(Path.Combine(sage50Api, "Interop.PeachwServer.dll"), Assembly.Load("Interop.PeachwServer").Location);
                Assert.Throws<FileNotFoundException>(() => Assembly.Load("Sage.Accounting"));

                mms.SetValue("ClientInstallLocation", sage200);
                Task.Run(() => initializeLibraries.Invoke(null, null)).Wait();

                Assert.Equal(Path.Combine(sage200, "Sage.Accounting.dll"), Assembly.Load("Sage.Accounting").Location);
            }
            finally
            {
                Environment.CurrentDirectory = directory;
                if (previous == null) mms.DeleteValue("ClientInstallLocation", false); else mms.SetValue("ClientInstallLocation", previous);
                mms.Close();
            }
        }
    }
}
