namespace MelveDex.Properties;
using System.Configuration;

// The application settings (user.config) the WASAPI microphone path and the member login read.
internal sealed class Settings : ApplicationSettingsBase
{
    private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

    public static Settings Default
    {
        get { return defaultInstance; }
    }

    // output gain of the mixed signal
    [UserScopedSetting]
    [DefaultSettingValue("10")]
    public float GainMain
    {
        get { return (float)this["GainMain"]; }
    }

    // exclusive mode driven by the device's buffer event
    [UserScopedSetting]
    [DefaultSettingValue("True")]
    public bool SoundExclusiveMode
    {
        get { return (bool)this["SoundExclusiveMode"]; }
    }

    [UserScopedSetting]
    [DefaultSettingValue("18")]
    public float MicGain
    {
        get { return (float)this["MicGain"]; }
    }

    // 0 = 32-bit float, else 16-bit PCM (24 and 32 select the integer capture paths)
    [UserScopedSetting]
    [DefaultSettingValue("0")]
    public int InputBits
    {
        get { return (int)this["InputBits"]; }
    }

    [UserScopedSetting]
    [DefaultSettingValue("48000")]
    public int InputSampleRate
    {
        get { return (int)this["InputSampleRate"]; }
    }

    // milliseconds
    [UserScopedSetting]
    [DefaultSettingValue("10")]
    public int SoundLatency
    {
        get { return (int)this["SoundLatency"]; }
    }

    // the member login's SQL Server and the address that answers the public IP (IK): this machine unless set
    [UserScopedSetting]
    [DefaultSettingValue("localhost")]
    public string LoginServer
    {
        get { return (string)this["LoginServer"]; }
    }

    [UserScopedSetting]
    [DefaultSettingValue("http://localhost/")]
    public string PublicIPService
    {
        get { return (string)this["PublicIPService"]; }
    }

    // the updater's (Updater) version file: the newest version on its first line, its setup's address on the second
    [UserScopedSetting]
    [DefaultSettingValue("http://localhost/update.txt")]
    public string UpdateServer
    {
        get { return (string)this["UpdateServer"]; }
    }
}
