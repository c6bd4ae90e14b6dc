using System;
using System.Runtime.InteropServices;

namespace Quaberia.Internet.Email.Validation
{
	/// <summary>
	/// P/Invoke declarations for the Windows DNS API.
	/// </summary>
	public class ExternalDnsMethods
	{
		// Returns 0 for success -OR- a DNS_ERROR_ value. 
		[DllImport("dnsapi", EntryPoint = "DnsQuery_W", CharSet = CharSet.Unicode, SetLastError = true, ExactSpelling = true)]
		public static extern int DnsQuery(
			[MarshalAs(UnmanagedType.VBByRefStr)]ref string pszName,
			QueryTypes wType,
			QueryOptions options,
			int aipServers,
			ref IntPtr ppQueryResults,
			int pReserved);

		// DnsRecordListFree frees a list of DNS records. This function can also be used to free a record set, 
		// but it cannot free records one at a time. Allocated memory consists of only two types of blocks: DNS 
		// records (DNS_RECORD) and strings. This function checks each DNS record type and frees any 
		// strings contained in the record before freeing the record itself. 
		// The record list is freed sequentially; the function does not check whether those records are unallocated. 
		[DllImport("dnsapi", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern void DnsRecordListFree(IntPtr pRecordList, int FreeType); // this is actually an enum
	}
}
