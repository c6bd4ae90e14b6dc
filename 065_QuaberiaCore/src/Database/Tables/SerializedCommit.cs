using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace Quaberia.Core.Database.Tables
{
    /// <summary>
    /// Maps the Commits table, one row per recorded workflow commit.
    /// </summary>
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

        /// <summary>
        /// Always reports this machine's first IPv4 address, never the stored value; the empty
        /// setter drops values loaded from the database.
        /// </summary>
        public string IP
        {
            get
            {
                try
                {
                    if (NetworkInterface.GetIsNetworkAvailable())
                    {
                        var host = Dns.GetHostEntry(Dns.GetHostName());
                        foreach (var ip in host.AddressList)
                        {
                            if (ip.AddressFamily.Equals(AddressFamily.InterNetwork))
                            {
                                return ip.ToString();
                            }
                        }
                    }

                    // Returned when no network is available or the host has no IPv4 address.
                    return "Could not retrieve IP.";
                }
                catch (Exception ex)
                {
                    // Any lookup failure is turned into text, so reading the property never
                    // throws.
                    return "Could not retrieve IP: " + ex.Message;
                }
            }
            set { }
        }
    }
}
