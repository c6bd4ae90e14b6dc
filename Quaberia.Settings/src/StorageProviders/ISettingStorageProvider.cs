/*
 * Storage contract keyed by setting name, scope name and scope value, holding values as raw
 * strings; GetSetting returns an existence flag alongside value and update time.
 */
using System;

namespace Quaberia.Settings.StorageProviders
{
    public interface ISettingStorageProvider
    {
        (bool Exist, string Value, DateTime? LastUpdatedAt) GetSetting(string settingName, string scopeName, string scopeValue);

        void InsertSetting(string settingName, string scopeName, string scopeValue, string settingValue);

        void UpdateSetting(string settingName, string scopeName, string scopeValue, string settingValue);

        bool RemoveSetting(string settingName, string scopeName, string scopeValue);
    }
}
