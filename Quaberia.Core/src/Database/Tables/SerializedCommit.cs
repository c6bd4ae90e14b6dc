/*
 * Entity-mapped row of the Commits table that describes one commit of a workflow: its id, author,
 * committer, message, date and an IP address.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace Quaberia.Core.Database.Tables
{
    [Table("Commits")]
    public class SerializedCommit
    {
        [Key]
        public int Id { get; set; }
        public string CommitId { get; set; }
        public string Author { get; set; }
        public string Committer { get; set; }
        public string Message { get; set; }
        public string WorkflowId { get; set; }
        public DateTime Date { get; set; }

        private string _ip;

        /// <summary>
        /// Reports the stored value when one is set; otherwise this machine's first IPv4 address.
        /// </summary>
        public string IP
        {
            get
            {
                // Any non-null value set on the property, including one loaded from the database,
                // is returned as it is. Setting null brings back the lookup below.
                if (_ip != null)
                {
                    return _ip;
                }

                try
                {
                    // The lookup runs on every read while no value is set. When Entity Framework
                    // saves the row it reads this getter, so an unset IP is stored as the text the
                    // getter returns.
                    if (NetworkInterface.GetIsNetworkAvailable())
                    {
                        var host = Dns.GetHostEntry(Dns.GetHostName());
                        foreach (var ip in host.AddressList)
                        {
                            // Only IPv4 addresses are taken: IPv6 entries are skipped, and the
                            // first IPv4 address in the host's list is returned.
                            if (ip.AddressFamily.Equals(AddressFamily.InterNetwork))
                            {
                                return ip.ToString();
                            }
                        }
                    }

                    return "Could not retrieve IP.";
                }
                catch (Exception ex)
                {
                    // Any failure is reported in the returned text rather than thrown.
                    return "Could not retrieve IP: " + ex.Message;
                }
            }
            set { _ip = value; }
        }
    }
}
