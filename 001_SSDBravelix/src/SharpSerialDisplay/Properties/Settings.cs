// The user settings the program reads and saves (SC01ScreenCtrl, QcPanel, QcReport); the
// defaults are the ones the designers and comments give.
using System.Configuration;

namespace SharpSerialDisplay.Properties
{
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        // Mono writes a setting still at its default as empty, so each is given its value before
        // the save.
        public override void Save()
        {
            foreach (SettingsProperty property in Properties) { this[property.Name] = this[property.Name]; }
            base.Save();
        }

        [UserScopedSetting, DefaultSettingValue("1000000")]
        public int SC01BAUD
        {
            get { return (int)this["SC01BAUD"]; }
            set { this["SC01BAUD"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("COM1")]
        public string SC01COM
        {
            get { return (string)this["SC01COM"]; }
            set { this["SC01COM"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string LastCaptureImage
        {
            get { return (string)this["LastCaptureImage"]; }
            set { this["LastCaptureImage"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string AmpInfoParent
        {
            get { return (string)this["AmpInfoParent"]; }
            set { this["AmpInfoParent"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("4100")]
        public int Ma20CountMin
        {
            get { return (int)this["Ma20CountMin"]; }
            set { this["Ma20CountMin"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("4800")]
        public int Ma20CountMax
        {
            get { return (int)this["Ma20CountMax"]; }
            set { this["Ma20CountMax"] = value; }
        }
    }
}
