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
        public void TypedValuesAreStoredAndReadBackAfterTheFileIsReopened()
        {
            var file = NewDatabaseFile();
            var id = Guid.NewGuid();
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
            }
        }

        [Fact]
        public void TheFirstScopeHoldingASettingWinsAndAScopeWithoutValueIsItsOwnRow()
        {
            using (var provider = new SQLiteSettingStorageProvider(NewDatabaseFile()))
            {
                provider.Initialize();
                var settings = new SettingsManager(provider);
                var anonymous = new Scope("User", null);
                var alice = new Scope("User", "alice");

                settings.SetSettingValue("Layout", App, "app");
                settings.SetSettingValue("Layout", anonymous, "anonymous");
                Assert.Equal(SetSettingResultEnum.Updated, settings.SetSettingValue("Layout", anonymous, "nobody"));

                Assert.Equal("app", settings.GetSettingValue<string>("Layout", new[] { alice, App, anonymous }));
                Assert.Equal("nobody", settings.GetSettingValue<string>("Layout", new[] { alice, anonymous, App }));

                Assert.True(settings.RemoveSetting("Layout", anonymous));
                Assert.False(settings.RemoveSetting("Layout", anonymous));
                Assert.Equal("app", settings.GetSettingValue<string>("Layout", new[] { anonymous, App }));
            }
        }

        [Fact]
        public void BadArgumentsAreRefusedBeforeTheStoreIsTouched()
        {
            var settings = new SettingsManager(null);
            Assert.Throws<ArgumentException>(() => settings.GetSettingValue<decimal>("Rate", App));
            Assert.Throws<ArgumentException>(() => settings.GetSettingValue<string>("", App));
            Assert.Throws<ArgumentException>(() => settings.GetSettingValue<string>("Rate", new Scope[0]));
            Assert.Throws<ArgumentException>(() => settings.SetSettingValue("Rate", new Scope(null, "x"), "1"));
            Assert.Throws<ArgumentException>(() => settings.RemoveSetting("Rate", null));
        }
    }
}
