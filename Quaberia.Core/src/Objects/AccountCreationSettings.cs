/*
 * Adds a hidden switch for creating accounts automatically to the reference generation settings.
 * Its text form shows the base settings only when that switch is on.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace Quaberia.Core.Objects
{
    [Serializable()]
    public class AccountCreationSettings : ReferenceGenerationSettings
    {
        [DisplayName("Auto Create Accounts")]
        [Description("Set to true to auto create accounts.")]
        [Browsable(false)]
        public bool AutoCreateAccounts { get; set; }
     
        public AccountCreationSettings() : base()
        {
            AutoCreateAccounts = false;
        }
        public override string ToString()
        {
            if (!AutoCreateAccounts)
            {
                return "Auto create not enabled";
            }
            else
            {
                // Reached only when auto creation is on, so the reference generation status shows
                // then.
                return base.ToString();
            }
        }
    }

}
