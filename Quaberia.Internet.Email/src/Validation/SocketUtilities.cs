using System;
using System.Text;
using System.Net;
using System.Net.Sockets;

namespace Quaberia.Internet.Email.Validation
{
    /// <summary>
    /// Static helpers that speak raw SMTP over a TCP socket. Every method returns an int code that
    /// mixes SMTP reply codes, SocketResponse values and the manual SMTPResponse codes, so callers
    /// compare against those enums.
    /// </summary>
    internal class SocketUtilities
    {
        #region constants

        /// <summary>
        /// Amount to time to wait for each check
        /// </summary>
        private const int CheckResponseTimeoutMS = 5000;
        /// <summary>
        /// Amount to time to wait for each check
        /// </summary>
        private const int CheckResponseSleepWaitTime = 50;

        #endregion

        #region socket commands

        /// <summary>
        /// Connects and reads the server greeting. Only a 220 counts as success. On any other code
        /// the socket is closed and the ref is set to null, so callers must check the return value
        /// before using the socket.
        /// </summary>
        public static int OpenSocket(IPAddress ipAddress, int port, ref Socket socket)
        {
            int retVal;

            var endPoint = new IPEndPoint(ipAddress, port);

            // kill any pre-existing sockets
            if (socket != null)
            {
                // An existing socket that is still connected gets RSET and QUIT first. Either way
                // the ref is replaced by a new socket.
                if (socket.Connected)
                    SMTPSafeDestroy(socket);
                socket = null;
            }

            // create the socket object
            socket = new Socket(endPoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp);

            // try to connect, catch any errors that occur
            try
            {
                socket.Connect(endPoint);
                retVal = CheckResponse(socket);
            }
            catch
            {
                // Any connect or read failure, such as a refused connection or an unreachable
                // host, is reported as 777 and is not rethrown.
                retVal = (int)SMTPResponse.EXCEPTION;
            }
            finally
            {
                endPoint = null;
            }

            // did we succeed opening this socket?
            if (retVal != (int)SMTPResponse.CONNECT_SUCCESS)
            {
                socket.Close();
                socket = null;
            }
            return retVal;
        }

        /// <summary>
        /// Ignores the send result. A failed send then shows up as whatever CheckResponse reads,
        /// often the 666 timeout.
        /// </summary>
        public static int SendAndReceive(Socket socket, string msg)
        {
            SendData(socket, msg);
            return CheckResponse(socket);
        }

        /// <summary>
        /// Returns SUCCESS (-3) once the bytes are handed to the socket. Non-ASCII characters in
        /// msg are encoded as '?' by Encoding.ASCII.
        /// </summary>
        public static int SendData(Socket socket, string msg)
        {
            if (socket is null)
                return (int)SocketResponse.SOCKET_NOT_INITIALIZED;

            if (!socket.Connected)
                return (int)SocketResponse.SOCKET_NOT_CONNECTED;

            int retVal;
            // send data to connected socket
            var data = Encoding.ASCII.GetBytes(msg);

            try
            {
                retVal = (int)SocketResponse.SUCCESS;
                socket.Send(data, 0, data.Length, SocketFlags.None);
            }
            catch
            {
                retVal = (int)SMTPResponse.EXCEPTION;
            }
            return retVal;
        }

        /// <summary>
        /// Polls every 50 ms until data arrives. The loop returns 666 only after the total wait
        /// exceeds 5000 ms, that is after 101 sleeps or about 5.05 s.
        /// </summary>
        public static int CheckResponse(Socket socket)
        {
            if (socket is null)
                return (int)SocketResponse.SOCKET_NOT_INITIALIZED;

            if (!socket.Connected)
                return (int)SocketResponse.SOCKET_NOT_CONNECTED;

            string responseString;

            int timeslapse = 0;

            var responseBuffer = new byte[1024];
            var received = new StringBuilder();
            // Reads until the whole reply has arrived: the last line ends with a line break and is
            // not a continuation line, so multi-line and segmented replies are consumed completely.
            do
            {
                // keep looking at our connected socket, until we have data available
                // or we get impatient and time-out on the SMTP server
                while (socket.Available == 0)
                {
                    System.Threading.Thread.Sleep(CheckResponseSleepWaitTime);

                    timeslapse += CheckResponseSleepWaitTime;

                    if (timeslapse > CheckResponseTimeoutMS)
                        return (int)SMTPResponse.MANUAL_TIMEOUT;
                }

                int read = socket.Receive(responseBuffer, 0, Math.Min(socket.Available, responseBuffer.Length), SocketFlags.None);
                received.Append(Encoding.ASCII.GetString(responseBuffer, 0, read));
            } while (!IsCompleteReply(received.ToString()));

            responseString = received.ToString();

            responseBuffer = null;

            // try to retreive the status code from the first 3 characters
            // of the response text
            try
            {
                // The reply code is the first three characters, for example "250 OK" gives 250. A
                // reply shorter than three characters, or one that does not start with digits,
                // yields 777.
                return Convert.ToInt32(responseString.Substring(0, 3));
            }
            catch
            {
                return (int)SMTPResponse.EXCEPTION;
            }
        }

        /// <summary>
        /// True when the text ends with a line break and its last line is not a "ddd-" continuation.
        /// </summary>
        private static bool IsCompleteReply(string text)
        {
            if (!text.EndsWith("\n"))
                return false;
            var lines = text.TrimEnd('\r', '\n').Split('\n');
            var last = lines[lines.Length - 1].TrimEnd('\r');
            return last.Length < 4 || last[3] != '-';
        }

        #endregion

        #region smtp commands

        /// <summary>
        /// Removes CR and LF so that a caller-supplied value cannot end the command line early and
        /// inject an extra SMTP command.
        /// </summary>
        private static string StripLineBreaks(string value)
        {
            return value?.Replace("\r", string.Empty).Replace("\n", string.Empty);
        }

        /// <summary>
        /// Sends HELO with the sender's domain. Any reply other than 250 tears the connection down
        /// before the code is returned.
        /// </summary>
        public static int SMTPInitialize(Socket socket, string mailFrom)
        {
            if (socket is null)
                return (int)SocketResponse.SOCKET_NOT_INITIALIZED;

            int retVal;
            if (socket.Connected)
            {
                SendData(socket, string.Format("HELO {0}\r\n", StripLineBreaks(ValidateEmail.GetDomainFromEmail(mailFrom))));
                retVal = CheckResponse(socket);
                if (retVal != (int)SMTPResponse.GENERIC_SUCCESS)
                    SMTPSafeDestroy(socket);
                return retVal;
            }

            return (int)SocketResponse.SOCKET_NOT_CONNECTED;
        }

        /// <summary>
        /// Same contract as SMTPInitialize, but for MAIL FROM. A non-250 reply destroys the
        /// connection.
        /// </summary>
        public static int SMTPIntroduce(Socket socket, string mailFrom)
        {
            if (socket is null)
                return (int)SocketResponse.SOCKET_NOT_INITIALIZED;
            int retVal;
            if (socket.Connected)
            {
                    SendData(socket, string.Format("MAIL FROM: <{0}>\r\n", StripLineBreaks(mailFrom)));
                retVal = CheckResponse(socket);
                if (retVal != (int)SMTPResponse.GENERIC_SUCCESS)
                    SMTPSafeDestroy(socket);
                return retVal;
            }
            return (int)SocketResponse.SOCKET_NOT_CONNECTED;
        }

        /// <summary>
        /// RCPT TO is the actual deliverability probe. A 250 reply is returned with the socket
        /// still open, and the caller closes it.
        /// </summary>
        public static int SMTPValidateUser(Socket socket, string mailTo)
        {
            if (socket is null)
                return (int)SocketResponse.SOCKET_NOT_INITIALIZED;
            int retVal;
            if (socket.Connected)
            {
                SendData(socket, string.Format("RCPT TO: <{0}>\r\n", StripLineBreaks(mailTo)));
                retVal = CheckResponse(socket);
                if (retVal != (int)SMTPResponse.GENERIC_SUCCESS)
                    SMTPSafeDestroy(socket);
                return retVal;
            }
            return (int)SocketResponse.SOCKET_NOT_CONNECTED;
        }

        /// <summary>
        /// Sends RSET and QUIT without waiting for replies, then closes. Setting the parameter to
        /// null only affects this method's local copy, so the caller's reference is unchanged.
        /// </summary>
        public static void SMTPSafeDestroy(Socket socket)
        {
            // nothing to destroy already dead
            if (socket is null)
                return;

            // nothing to destroy already dead/off
            if (!socket.Connected)
                return;

            // reset our connection on the SMTP server
            SendData(socket, "RSET\r\n");
            // exit out of the connection on the SMTP
            SendData(socket, "QUIT\r\n");
            // close the socket
            try
            {
                socket.Close();
            }
            catch { }
            finally
            {
                socket = null;
            }
        }
        #endregion
    }
}
