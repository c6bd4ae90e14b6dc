/*
 * Subclass of WebClient that applies stored FTP connection settings to every request it creates
 * and returns each request wrapped in FtpUploadRequest.
 */
using System;
using System.Net;
using Quaberia.Internet.Ftp.Helpers;

namespace Quaberia.Internet.Ftp
{
    internal class QuaberiaFtpClient : WebClient
    {
        private string m_ConnectionGroupName;
        private bool m_KeepAlive;
        private bool m_EnableSsl;
        private bool m_UseBinary;
        private bool m_UsePassive;
        private int m_Timeout;

        /// <summary>
        /// The timeout is in milliseconds; the default of 30000 is 30 seconds.
        /// </summary>
        public QuaberiaFtpClient(string connectionGroupName = "", bool keepAlive = true, bool enableSsl = false, bool useBinary = true, bool usePassive = true, int timeout = 30000)
        {
            m_ConnectionGroupName = connectionGroupName;
            m_KeepAlive = keepAlive;
            m_EnableSsl = enableSsl;
            m_UseBinary = useBinary;
            m_UsePassive = usePassive;
            m_Timeout = timeout;
        }

        protected override WebRequest GetWebRequest(Uri address)
        {
            // The cast assumes an ftp address, since only then does the base class return an
            // FtpWebRequest.
            FtpWebRequest request = (FtpWebRequest)base.GetWebRequest(address);
            request.ConnectionGroupName = m_ConnectionGroupName;
            request.KeepAlive = m_KeepAlive;
            request.EnableSsl = m_EnableSsl;
            request.UseBinary = m_UseBinary;
            request.UsePassive = m_UsePassive;
            // The same value limits both the connection wait and each read or write on the stream.
            request.Timeout = request.ReadWriteTimeout = m_Timeout;

            return new FtpUploadRequest(request);
        }
    }
}
