using System;

namespace ValroVo.App
{
    using log4net;
    using ValroVo.App.Helpers;
    using ValroVo.IvyCore.Managers;
    using System.Configuration;
    using System.ComponentModel;

	public sealed class Settings : global::System.Configuration.ApplicationSettingsBase
	{
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static event Action SensitivityChanged;

        public static Settings Default {
            get { return defaultInstance; }
        }

        private readonly ILog logger = Logger.GetLogger;

        public Settings() {
            this.SettingsLoaded += Settings_SettingsLoaded;
            this.SettingsSaving += Settings_SettingsSaving;
        }

        void Settings_SettingsSaving(object sender, CancelEventArgs e) {
            logger.Debug("SettingsMgr: settings saved.");
        }

        void Settings_SettingsLoaded(object sender, SettingsLoadedEventArgs e) {
            logger.Debug("SettingsMgr: settings loaded.");
        }

	    private T GetValue<T>(string str) {
	        try {
                logger.Debug(string.Format("SettingsMgr: Get vlue: Property: {0}", str));
	            return (T) this[str];
	        }
	        catch (Exception exception) {
                logger.Error(string.Format("Can't get propperty: {0} Exception: {1}", str, exception.ToString()));
	        }

	        return default(T);
	    }

	    private void SetValue(string str, object value)
	    {
	        try
	        {
                logger.Debug(string.Format("SettingsMgr: Set vlue: Property: {0} Value: {1}", str, value));
                this[str]=value;
                this.Save();
	        }
	        catch (Exception exception) {
                logger.Error(string.Format("Can't set propperty: {0} Exception: {1}", str, exception.ToString()));
	        }
	    }

        [UserScopedSetting()]
	    [DefaultSettingValue("")]
	    public string PreviousConnectedDeviceMac
	    {
	        get { return this.GetValue<string>("PreviousConnectedDeviceMac"); }
	        set { SetValue("PreviousConnectedDeviceMac", value); }
	    }
        
        [UserScopedSetting()]
        [DefaultSettingValue("")]
	    public string PreviousConnectedDeviceName
	    {
	        get { return this.GetValue<string>("PreviousConnectedDeviceName"); }
	        set { SetValue("PreviousConnectedDeviceName", value); }
	    }
        
        [UserScopedSetting()]
        [DefaultSettingValue("")]
	    public string PreviousConnectedDeviceIP
	    {
	        get { return this.GetValue<string>("PreviousConnectedDeviceIP"); }
	        set { SetValue("PreviousConnectedDeviceIP", value); }
	    }

        [UserScopedSetting()]
        [DefaultSettingValue("false")]
        public bool ShowDualViewMessage
        {
	        get { return this.GetValue<bool>("ShowDualViewMessage"); }
	        set { SetValue("ShowDualViewMessage", value); }
	    }

        [UserScopedSetting()]
        [DefaultSettingValue("false")]
        public bool ShowNotMBRMessage
        {
	        get { return this.GetValue<bool>("ShowNotMBRMessage"); }
	        set { SetValue("ShowNotMBRMessage", value); }
	    }

	    [UserScopedSetting()]
        [DefaultSettingValue("Meter")]
	    public Units UnitsDimenssion {
            get { return this.GetValue<Units>("UnitsDimenssion"); }
            set { SetValue("UnitsDimenssion", value); }
        }

	    [UserScopedSetting()]
	    [DefaultSettingValue("1.0")]
	    public float VolumeLevel {
            get { return this.GetValue<float>("VolumeLevel"); }
            set { SetValue("VolumeLevel", value); }
        }

        [UserScopedSetting()]
        [DefaultSettingValue("false")]
        public bool VolumeMuted {
            get { return this.GetValue<bool>("VolumeMuted"); }
            set { SetValue("VolumeMuted", value); }
        }

        [UserScopedSetting()]
        [DefaultSettingValue("false")]
	    public bool UseCustomRemote {
            get { return this.GetValue<bool>("UseCustomRemote"); }
            set { this.SetValue("UseCustomRemote", value); }
        }

        [UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?><layout></layout>")]
	    public string CustomRemoteLayout
	    {
	        get { return this.GetValue<string>("CustomRemoteLayout"); }
	        set { SetValue("CustomRemoteLayout", value); }
	    }

        [UserScopedSetting()]
        [DefaultSettingValue("https://media.videocatalog.example")]
	    public string MediaHubServer
	    {
	        get { return this.GetValue<string>("MediaHubServer"); }
	        set { SetValue("MediaHubServer", value); }
	    }
        
        [UserScopedSetting()]
        [DefaultSettingValue(null)]
	    public string InterfaceLanguage
	    {
            get { return this.GetValue<string>("InterfaceLanguage"); }
            set { this.SetValue("InterfaceLanguage", value); }
	    }

        [UserScopedSetting()]
        [DefaultSettingValue("0.3")]
        public double TouchpadSensitivity {
            get { return this.GetValue<double>("TouchpadSensitivity"); }
            set {
                this.SetValue("TouchpadSensitivity", value);
                if (SensitivityChanged != null) {
                    SensitivityChanged();
                }
            }
        }
	}
}
