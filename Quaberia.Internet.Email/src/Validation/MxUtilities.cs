using System;
using System.Collections.Generic;
using System.Net;
using System.Runtime.InteropServices;

namespace Quaberia.Internet.Email.Validation
{
	/// <summary>
	/// MX lookup through the Windows DNS API, plus address resolution of the found hosts.
	/// </summary>
	internal class MxUtilities
	{
		/// <summary>
		/// Must match the native DNS_RECORD layout followed by the MX data, since the records are
		/// read directly from the native memory.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		private struct MXRecord
		{
			public IntPtr pNext;
			public String pName;
			public Int16 wType;
			public Int16 wDataLength;
			public Int32 flags;
			public Int32 dwTtl;
			public Int32 dwReserved;
			public IntPtr pNameExchange;
			public Int16 wPreference;
			public Int16 Pad;
		}

		/// <summary>
		/// Fills mxRecords with the MX records for the given domain and
		///   returns 0 for success or an error code otherwise
		/// </summary>
		/// <param name="domain">the domain to look up</param>
		/// <param name="mxRecords">receives the MX server names</param>
		/// <returns>0 for success, otherwise an error code</returns>
		public static Int32 GetMXRecords(String domain, ref List<String> mxRecords)
		{
			// An MX lookup starts with a dns query and fills the ppQueryResults with a 
			//   MXRecord list. The code then walks the list and if the entry is a MXRecord
			//   type (different types of entries in the list) it strips the data out needed to 
			//   return the list of MX records.

			IntPtr PTRFromOct = IntPtr.Zero;
			IntPtr recPtr = IntPtr.Zero;
			MXRecord mxData;

			Int32 nRet = 0;


			// Validate the OS
			if ((Environment.OSVersion.Platform != PlatformID.Win32NT))
			{
				// The DNS API exists only on NT-based Windows.
				throw new NotSupportedException();
			}
			else
			{
				if (mxRecords == null)
				{
					mxRecords = new List<string>();
				}
				else
				{
					// An existing list is cleared, so only this lookup's records are returned.
					mxRecords.Clear();
				}
			}

			try
			{
				// Call DnsQuery to MX records. Disable local cache.
				nRet = ExternalDnsMethods.DnsQuery(ref domain,
					QueryTypes.DNS_TYPE_MX,
					QueryOptions.DNS_QUERY_BYPASS_CACHE,
					0,
					ref PTRFromOct,
					0);

				if (nRet == 0)
				{
					// Set the recPtr
					recPtr = PTRFromOct;
					while (!recPtr.Equals(IntPtr.Zero))
					{
						// Cast the record where the pointer is pointing
						mxData = (MXRecord)Marshal.PtrToStructure(recPtr, typeof(MXRecord));

						// Check if we received a MX record
						if (mxData.wType == (int)QueryTypes.DNS_TYPE_MX)
						{

							// Add the MX record to our list
							mxRecords.Add(Marshal.PtrToStringAuto(mxData.pNameExchange));
						}

						// Set the pointer to the next LinkedListNode
						recPtr = mxData.pNext;
					}
				}
			}
			catch
			{
				// An exception while reading records maps to this code and not to a DNS error.
				nRet = (Int32)ReturnValues.GetMXRecords;
			}
			finally
			{
				// Free memory regardless of success or failure
				ExternalDnsMethods.DnsRecordListFree(PTRFromOct, 0);
			}

			// ret = 0 for success, a DNS error code, or ReturnValues.GetMXRecords for failure
			return nRet;
		}

		/// <summary>
		/// Resolves a single mx server and adds its ip addresses to mxRecordsIp.
		/// </summary>
		/// <param name="mxRecord">a single smtp (i.e. mx) server</param>
		/// <param name="mxRecordsIp">receives the ip addresses of the passed mx server</param>
		/// <returns>a ReturnValues code</returns>
		public static Int32 GetMXRecordIp(String mxRecord, ref List<IPAddress> mxRecordsIp)
		{
			// Stays MatrixNotLoaded when the host resolves with no addresses.
			Int32 nRet = (Int32)ReturnValues.MatrixNotLoaded;
			IPHostEntry hostEntry = null;

			try
			{
				hostEntry = Dns.GetHostEntry(mxRecord);

				if (hostEntry != null)
				{
					// Addresses are appended, not replaced, so the array overload can gather
					// several servers.
					if (mxRecordsIp == null)
						mxRecordsIp = new List<IPAddress>();

					// Load the matrix
					for (Int32 x = 0; x < hostEntry.AddressList.Length; x++)
					{
						mxRecordsIp.Add(hostEntry.AddressList[x]);

						nRet = (Int32)ReturnValues.DnsResolveSuccess;
					}
				}
				else
				{
					nRet = (Int32)ReturnValues.DnsResolveFail;
				}
			}
			catch
			{
				nRet = (Int32)ReturnValues.AddressListFail;
			}
			finally
			{
				hostEntry = null;
			}

			return nRet;
		}

		/// <summary>
		/// Resolves each of the passed mx servers and collects their ip addresses.
		/// </summary>
		/// <param name="mxRecords">the smtp (i.e. mx) servers</param>
		/// <param name="mxRecordsIp">receives the ip addresses of the passed mx servers</param>
		/// <returns>the ReturnValues code of the last lookup</returns>
		public static Int32 GetMXRecordIp(String[] mxRecords, ref List<IPAddress> mxRecordsIp)
		{
			// The result is the last host's code only, so earlier failures are not seen; an empty
			// array gives MatrixNotLoaded.
			Int32 nRet = (Int32)ReturnValues.MatrixNotLoaded;

			if (mxRecordsIp == null)
				mxRecordsIp = new List<IPAddress>();
            else
                mxRecordsIp.Clear();

			for (Int32 x = 0; x < mxRecords.Length; x++)
			{
				nRet = GetMXRecordIp(mxRecords[x], ref mxRecordsIp);
			}

			return nRet;
		}
	}
}
