/*
 * Holds ACT 2009 connection settings and keeps a logged-on ActFramework in Framework from Open
 * until Close. Open attempts a logon only when Username and Company are set. On a failed logon it
 * disposes the framework and returns a message. Close clears FieldSingleton, logs off and
 * disposes. Equality compares all four settings, while the hash uses Company alone.
 */
using WeltaFen.Objects;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using System;
using WeltaFen.Act2016.UI;
using System.Xml.Serialization;
using WeltaFen.SageAct2009.Helpers;
using Act.Framework;
using WeltaFen.Act2016.Singletons;

namespace WeltaFen.SageAct2009
{
	[Serializable]
	[ConnectionTypeName("Sage ACT! 2009")]
	[ConnectionEditor(typeof(SageACTConnectionEditor))]
    [HelpLink("act/connection.html")]
    public class SageActCompany : PersistentConnection
	{
		[WorkflowVariableKey("SAGEACT.USERNAME")]
		public string Username { get; set; }
		[WorkflowVariableKey("SAGEACT.PASSWORD")]
		public string Password { get; set; }
		[WorkflowVariableKey("SAGEACT.HOST")]
		public string Host { get; set; }
		[WorkflowVariableKey("SAGEACT.COMPANY")]
		public string Company { get; set; }

		public override bool IsOpen
		{
			get { return Framework != null && Framework.IsLoggedOn; } // If we have an instance of the Framework and IsLoggedOn is true we return true
		}

		[XmlIgnore]
		public ActFramework Framework { get; private set; }

		public SageActCompany()
		{
			Username = string.Empty;
			Password = string.Empty;
            Host = ".";
			Company = string.Empty;
		}

		public bool IsValid()
		{
			bool valid = false;

			// Password and Host may be empty; only Username and Company are required.
			if (!string.IsNullOrEmpty(Username) && !string.IsNullOrEmpty(Company))
			{
				valid = true;
			}

			return valid;
		}


		protected override bool Open(out string message)
		{
			bool open = false;
			message = string.Empty;

			if (IsValid())
			{
				var actFramework = new ActFramework();
				actFramework.LogOn(Username, Password, Host, Company);
				if (actFramework.IsLoggedOn)
				{
					Framework = actFramework;
					open = true;
				}
				else
				{
					message = "The login details are not valid, please check your Username and Password.";
                    // The rejected framework is disposed because it is never stored in Framework.
                    actFramework.Dispose();
				}
			}
			else
			{
				message = "You have not entered all of the required information.";
			}
			return open;
		}

		public override void Close()
		{
			// A framework that exists but is not logged on is left as it is, and Framework keeps
			// its value.
			if (Framework != null && Framework.IsLoggedOn)
			{
				FieldSingleton.Cleanup();
				Framework.LogOff();
				Framework.Dispose();
				Framework = null;
			}
		}

		public override bool Equals(object obj)
		{
			bool equal = false;

			if (obj is SageActCompany)
			{
				SageActCompany actAlt = (SageActCompany) obj;
				if (actAlt.Company == Company && actAlt.Username == Username && actAlt.Password == Password &&
				    actAlt.Host == Host)
				{
					equal = true;
				}
			}

			return equal;
		}



		public override int GetHashCode()
		{
            // Hashing on Company alone fits Equals, since equal objects share Company; a null
            // Company hashes to 0.
            if (Company == null) 
            {
                return 0;
            }

            return Company.GetHashCode();
		}


	}
}
