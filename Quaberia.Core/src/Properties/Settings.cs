namespace Quaberia.Core.Properties
{
    using System;
    using System.Configuration;

    /// <summary>
    /// The legacy per-user settings file. Settings copies these values into the settings database
    /// the first time that database is created; the defaults match its own.
    /// </summary>
    internal sealed partial class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// True until the values of an earlier version have been brought over by Upgrade.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool SettingsUpgradeRequired
        {
            get { return ((bool)(this["SettingsUpgradeRequired"])); }
            set { this["SettingsUpgradeRequired"] = value; }
        }

        /// <summary>
        /// Password of the SQL Server Compact database files; empty for files made from DataFile.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("")]
        public string DatabasePassword
        {
            get { return ((string)(this["DatabasePassword"])); }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string DataPath
        {
            get { return ((string)(this["DataPath"])); }
            set { this["DataPath"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int QuaberiaDatabaseType
        {
            get { return ((int)(this["QuaberiaDatabaseType"])); }
            set { this["QuaberiaDatabaseType"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string QuaberiaDatabaseConnectionString
        {
            get { return ((string)(this["QuaberiaDatabaseConnectionString"])); }
            set { this["QuaberiaDatabaseConnectionString"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int LogDatabaseType
        {
            get { return ((int)(this["LogDatabaseType"])); }
            set { this["LogDatabaseType"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string LogDatabaseConnectionString
        {
            get { return ((string)(this["LogDatabaseConnectionString"])); }
            set { this["LogDatabaseConnectionString"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool LogDebugMessages
        {
            get { return ((bool)(this["LogDebugMessages"])); }
            set { this["LogDebugMessages"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool UseSsl3
        {
            get { return ((bool)(this["UseSsl3"])); }
            set { this["UseSsl3"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool UseTls1
        {
            get { return ((bool)(this["UseTls1"])); }
            set { this["UseTls1"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool UseTls11
        {
            get { return ((bool)(this["UseTls11"])); }
            set { this["UseTls11"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool UseTls12
        {
            get { return ((bool)(this["UseTls12"])); }
            set { this["UseTls12"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool UseTls13
        {
            get { return ((bool)(this["UseTls13"])); }
            set { this["UseTls13"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool SendConnectionFailureNotificatons
        {
            get { return ((bool)(this["SendConnectionFailureNotificatons"])); }
            set { this["SendConnectionFailureNotificatons"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("00000000-0000-0000-0000-000000000000")]
        public Guid SmtpConnectionId
        {
            get { return ((Guid)(this["SmtpConnectionId"])); }
            set { this["SmtpConnectionId"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string SmtpSendFromAddress
        {
            get { return ((string)(this["SmtpSendFromAddress"])); }
            set { this["SmtpSendFromAddress"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("Unicode (UTF-8)")]
        public string DefaultEncoding
        {
            get { return ((string)(this["DefaultEncoding"])); }
            set { this["DefaultEncoding"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int RepositoryEnabled
        {
            get { return ((int)(this["RepositoryEnabled"])); }
            set { this["RepositoryEnabled"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string RestUserAgent
        {
            get { return ((string)(this["RestUserAgent"])); }
            set { this["RestUserAgent"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool DefaultWelcomePage
        {
            get { return ((bool)(this["DefaultWelcomePage"])); }
            set { this["DefaultWelcomePage"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool DefaultEditor
        {
            get { return ((bool)(this["DefaultEditor"])); }
            set { this["DefaultEditor"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string SupportTicketEmailAddress
        {
            get { return ((string)(this["SupportTicketEmailAddress"])); }
            set { this["SupportTicketEmailAddress"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool DisableXsltBuilder
        {
            get { return ((bool)(this["DisableXsltBuilder"])); }
            set { this["DisableXsltBuilder"] = value; }
        }
    }
}
