// Stands in for the maker's download server, started by itself (bin/ConnectorDownloads.exe <folder>):
// serves the files of the folder, connectors.xml and the install files, as
// https://downloads.vendor.example/files/connectors/<file> until it is stopped. Its certificate is kept
// beside the program as ConnectorDownloads.pfx and ConnectorDownloads.crt, the same at each start,
// for other processes to trust with Mono's cert-sync.
using System;
using System.IO;
using System.Threading;
using ApiStandIn;

namespace ConnectorDownloads
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            StandInServer.CertificateFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ConnectorDownloads.pfx");
            using (var server = new ConnectorDownloadsStandIn())
            {
                foreach (var file in Directory.GetFiles(args[0]))
                {
                    server.Files[Path.GetFileName(file)] = File.ReadAllBytes(file);
                }
                Console.WriteLine($"Serving {string.Join(", ", server.Files.Keys)} as https://{ConnectorDownloadsStandIn.Host}/files/connectors/; certificate: {Path.ChangeExtension(StandInServer.CertificateFile, ".crt")}");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
