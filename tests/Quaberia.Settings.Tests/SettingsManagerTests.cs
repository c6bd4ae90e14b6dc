using System;
using System.IO;
using Quaberia.Settings;
using Quaberia.Settings.Objects;
using Quaberia.Settings.StorageProviders;
using Xunit;

namespace Quaberia.Settings.Tests
{
    public class SettingsManagerTests
    {
        private static readonly Scope App = new Scope("Application", "Quaberia");

        private static string NewDatabaseFile() => Path.Combine(Path.GetTempPath(), "quaberia-settings-" + Guid.NewGuid().ToString("N") + ".db");

        [Fact]
        public void TypedValuesAreStoredAndReadBackAfterTheFileIsReopenedFromTheFirstScopeHoldingThem()
        {
            var file = NewDatabaseFile();
            var id = Guid.NewGuid();
            var anonymous = new Scope("User", null);
            using (var provider = new SQLiteSettingStorageProvider(file))
            {
                Assert.Equal((true, 1), provider.Initialize());
                var settings = new SettingsManager(provider);
                Assert.Equal(SetSettingResultEnum.Inserted, settings.SetSettingValue("DataPath", App, "/srv/quaberia"));
                settings.SetSettingValue("LogDays", App, 30);
                settings.SetSettingValue("SendReports", App, false);
                settings.SetSettingValue("SmtpConnectionId", App, id);
                Assert.Equal(SetSettingResultEnum.Updated, settings.SetSettingValue("LogDays", App, 14));
                Assert.Equal(SetSettingResultEnum.NoChange, settings.SetSettingValue("LogDays", App, 14));
                settings.SetSettingValue("Layout", App, "app");
                settings.SetSettingValue("Layout", anonymous, "anonymous");
                Assert.Equal(SetSettingResultEnum.Updated, settings.SetSettingValue("Layout", anonymous, "nobody"));
            }

            using (var provider = new SQLiteSettingStorageProvider(file))
            {
                Assert.Equal((false, 1), provider.Initialize());
                var settings = new SettingsManager(provider);
                Assert.Equal("/srv/quaberia", settings.GetSettingValue<string>("DataPath", App));
                Assert.Equal(14, settings.GetSettingValue<int>("LogDays", App));
                Assert.False(settings.GetSettingValue("SendReports", App, true));
                Assert.Equal(id, settings.GetSettingValue<Guid>("SmtpConnectionId", App));
                Assert.Equal(7, settings.GetSettingValue("Missing", App, 7));
                Assert.Null(settings.GetSettingValue<int?>("Missing", App));
                var setting = settings.GetSetting<int>("LogDays", App);
                Assert.True(Math.Abs((DateTime.Now - setting.LastUpdatedAt).TotalMinutes) < 1);

                // The first scope holding the setting wins; a scope without value is its own row.
                Assert.Equal("app", settings.GetSettingValue<string>("Layout", new[] { new Scope("User", "alice"), App, anonymous }));
                Assert.Equal("nobody", settings.GetSettingValue<string>("Layout", new[] { anonymous, App }));
                Assert.True(settings.RemoveSetting("Layout", anonymous));
                Assert.False(settings.RemoveSetting("Layout", anonymous));
                Assert.Equal("app", settings.GetSettingValue<string>("Layout", new[] { anonymous, App }));
            }
        }
    }
}
