/*
 * Reads and writes typed settings through a storage provider that keeps every value as a string.
 * Reads try a list of scopes in order and return the first stored match, converting its text to
 * the requested type. Writes render the value with ToString and compare it with the stored text to
 * choose between insert, update or no change. Reads and writes check the setting name and reject
 * value types outside a fixed set of primitives, DateTime and Guid, plus their nullable forms. The
 * provider is given once in the constructor and shared by all calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaberia.Settings.Objects;
using Quaberia.Settings.StorageProviders;

namespace Quaberia.Settings
{
    public class SettingsManager
    {
        /// <summary>
        /// Backing store for all reads, writes and removals; set once by the constructor.
        /// </summary>
        private ISettingStorageProvider _storageProvider;

        public SettingsManager(ISettingStorageProvider storageProvider)
        {
            _storageProvider = storageProvider;
        }

        public Setting<T> GetSetting<T>(string settingName, Scope scope)
        {
            return GetSetting<T>(settingName, new List<Scope> { scope });
        }

        /// <summary>
        /// Scopes are tried in the given order and the first one the provider reports as existing
        /// wins. For example, with scopes user then global, a value stored under both returns the
        /// user one. Returns null when no scope matches.
        /// </summary>
        public Setting<T> GetSetting<T>(string settingName, IEnumerable<Scope> scopes)
        {
            if (string.IsNullOrEmpty(settingName))
            {
                throw new ArgumentException("The settingName parameter can't be null or empty");
            }

            if (scopes == null || scopes.Count() == 0)
            {
                throw new ArgumentException("The scopes parameter can't be null or empty");
            }

            // The type check runs before any storage call, so an unsupported type fails even when
            // nothing is stored.
            if (!IsSupportedSettingValueType(typeof(T)))
            {
                throw new ArgumentException(typeof(T).Name + " is not a supported generic type argument");
            }

            foreach (var scope in scopes)
            {
                var settingExist = _storageProvider.GetSetting(settingName, scope.Name, scope.Value);

                if (settingExist.Exist)
                {
                    // The stored text is parsed into T here, and the returned Scope is the
                    // caller's matching scope object.
                    return new Setting<T>
                    {
                        Name = settingName,
                        Scope = scope,
                        Value = Convert<T>(settingExist.Value),
                        LastUpdatedAt = settingExist.LastUpdatedAt.Value
                    };
                }
            }

            return null;
        }

        public T GetSettingValue<T>(string settingName, Scope scope)
        {
            return GetSettingValue<T>(settingName, new List<Scope> { scope });
        }

        public T GetSettingValue<T>(string settingName, Scope scope, T defaultValue)
        {
            return GetSettingValue<T>(settingName, new List<Scope> { scope }, defaultValue);
        }

        /// <summary>
        /// Falls back to default(T) when no scope holds the setting, e.g. 0 for int or null for
        /// string and int?.
        /// </summary>
        public T GetSettingValue<T>(string settingName, IEnumerable<Scope> scopes)
        {
            var setting = GetSetting<T>(settingName, scopes);

            if (setting == null)
            {
                return default(T);
            }

            return setting.Value;
        }

        /// <summary>
        /// Same lookup, but a missing setting yields the caller's defaultValue; a stored value is
        /// returned even if it equals default(T).
        /// </summary>
        public T GetSettingValue<T>(string settingName, IEnumerable<Scope> scopes, T defaultValue)
        {
            var setting = GetSetting<T>(settingName, scopes);

            if (setting == null)
            {
                return defaultValue;
            }

            return setting.Value;
        }

        /// <summary>
        /// Unpacks the setting's name, scope and value into the overload below.
        /// </summary>
        public void SetSettingValue<T>(Setting<T> setting)
        {
            SetSettingValue(setting.Name, setting.Scope, setting.Value);
        }

        /// <summary>
        /// Unlike reads, a write names exactly one scope, and that scope must have a name; its
        /// value may be null.
        /// </summary>
        public SetSettingResultEnum SetSettingValue<T>(string settingName, Scope scope, T settingValue)
        {
            if (string.IsNullOrEmpty(settingName))
            {
                throw new ArgumentException("The settingName parameter can't be null or empty");
            }

            if (scope == null)
            {
                throw new ArgumentException("The scope parameter can't be null");
            }

            if (string.IsNullOrEmpty(scope.Name))
            {
                throw new ArgumentException("The scope parameter must contain a name");
            }

            if (!IsSupportedSettingValueType(typeof(T)))
            {
                throw new ArgumentException(typeof(T).Name + " is not a supported generic type argument");
            }

            var settingExist = _storageProvider.GetSetting(settingName, scope.Name, scope.Value);

            var setingExist = settingExist.Exist;

            var currentRawSettingValue = settingExist.Value;

            // Values are stored as their ToString text, so true becomes "True", 5 becomes "5", and
            // a null value is stored as null.
            var newRawSettingValue = settingValue?.ToString();

            // A missing setting is inserted without comparing values.
            if (!setingExist)
            {
                _storageProvider.InsertSetting(settingName, scope.Name, scope.Value, newRawSettingValue);

                return SetSettingResultEnum.Inserted;
            }

            // Compares raw texts, so writing 5 over a stored "5" returns NoChange with no provider
            // write, while a stored "05" is replaced by "5" as Updated.
            if (newRawSettingValue != currentRawSettingValue)
            {
                _storageProvider.UpdateSetting(settingName, scope.Name, scope.Value, newRawSettingValue);

                return SetSettingResultEnum.Updated;
            }

            return SetSettingResultEnum.NoChange;
        }
        
        /// <summary>
        /// Applies the same name and scope checks as writes, then returns whatever the provider
        /// reports for the removal.
        /// </summary>
        public bool RemoveSetting(string settingName, Scope scope)
        {
            if (string.IsNullOrEmpty(settingName))
            {
                throw new ArgumentException("The settingName parameter can't be null or empty");
            }

            if (scope == null)
            {
                throw new ArgumentException("The scope parameter can't be null");
            }

            if (string.IsNullOrEmpty(scope.Name))
            {
                throw new ArgumentException("The scope parameter must contain a name");
            }

            return _storageProvider.RemoveSetting(settingName, scope.Name, scope.Value);
        }

        /// <summary>
        /// Nullable types are judged by their underlying type, so int? passes because int does.
        /// </summary>
        private bool IsSupportedSettingValueType(Type type)
        {
            var underlyingType = Nullable.GetUnderlyingType(type);

            var targetType = underlyingType == null ? type : underlyingType;

            return targetType == typeof(string) ||
                targetType == typeof(bool) ||
                targetType == typeof(int) ||
                targetType == typeof(long) ||
                targetType == typeof(float) ||
                targetType == typeof(double) ||
                targetType == typeof(DateTime) ||
                targetType == typeof(Guid);
        }

        /// <summary>
        /// Turns stored text into the target type: null text for a nullable target gives null, Guid
        /// goes through Guid.Parse, and every other supported type goes through Convert.ChangeType,
        /// which parses with the current culture.
        /// </summary>
        private object Convert(string value, Type type)
        {
            var underlyingType = Nullable.GetUnderlyingType(type);

            if (underlyingType != null && value == null)
            {
                return null;
            }

            var targetType = underlyingType == null ? type : underlyingType;

            // Guid is handled apart because Convert.ChangeType does not convert strings to Guid.
            if (targetType == typeof(Guid))
            {
                return Guid.Parse(value);
            }
            else
            {
                return System.Convert.ChangeType(value, targetType);
            }
        }

        /// <summary>
        /// Casts the boxed result; for int? a boxed int or null unboxes into the nullable.
        /// </summary>
        private T Convert<T>(string value)
        {
            return (T)Convert(value, typeof(T));
        }
    }
}
