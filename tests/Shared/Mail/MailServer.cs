// Shared by the test projects that check mail the program sends (compiled in by their projects).
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using MimeKit;

namespace Quaberia.Tests.Shared
{
    /// <summary>Debian's aiosmtpd (package python3-aiosmtpd) on a free loopback port, keeping each message it receives in a maildir.</summary>
    public sealed class MailServer : IDisposable
    {
        private readonly Process _process;
        public readonly int Port;
        public readonly string Maildir = Path.Combine(WorkflowHost.NewFolder("mail"), "maildir");

        public MailServer()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            _process = Process.Start(new ProcessStartInfo("/usr/bin/python3", $"-m aiosmtpd -n -l 127.0.0.1:{Port} -c aiosmtpd.handlers.Mailbox \"{Maildir}\"") { UseShellExecute = false });
            for (var i = 0; i < 100; i++, Thread.Sleep(100))
            {
                try { using (new TcpClient("127.0.0.1", Port)) return; } catch (SocketException) { }
            }
            throw new Exception("The mail server did not start.");
        }

        /// <summary>The messages received, by subject.</summary>
        public MimeMessage[] Messages => Directory.GetFiles(Path.Combine(Maildir, "new")).Select(f => MimeMessage.Load(f)).OrderBy(m => m.Subject).ToArray();

        public void Dispose()
        {
            _process.Kill();
            _process.WaitForExit();
        }
    }
}
