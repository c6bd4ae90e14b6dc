// Stand-in for the Sage 200 SDK (Sage.MMS): the client API's log-on, which logs the process on to
// the accounts program without a prompt.
namespace Sage.MMS.SAA.Client
{
	public partial class LogonFlags
	{
		public bool UnattendedMode { get; set; }
	}

	public static partial class SAAClientAPI
	{
		public static void Logon(LogonFlags flags)
		{
			Sage.Accounting.Application.SAAConnected = true;
		}
	}
}
