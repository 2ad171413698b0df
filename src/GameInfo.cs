/*
 * Holds global game settings: three in-memory strings, and four values persisted through GamePrefs
 * under fixed keys. Graphics quality and sound volume return defaults of 1 and 0.5 without storing
 * them when no key exists, while AdCounter writes 0 on its first read.
 */
using UnityEngine;

public static class GameInfo
{
    public static string GameName { get; set; }
    public static string PrivacyPolicyUrl { get; set; }
    public static string MoreGamesUrl { get; set; }

    private const string GameVersionInstalledKey = "GameVersionInstalledKey";
    
    public static string InstalledGameVersion
    {
        get { return GamePrefs.GetString(GameVersionInstalledKey); }
        set { GamePrefs.SetString(GameVersionInstalledKey, value); }
    }

    private const string GraphicsQualityKey = "GraphicsQualityKey";
    private const string SoundVolumeKey = "SoundVolumeKey";
    private const string AdCounterKey = "AdCounterKey";

    public static int AdCounter
    {
        get
        {
            if (!GamePrefs.HasKey(AdCounterKey))
            {
                // Going through the setter stores 0, so the GetInt below always reads an existing
                // key.
                AdCounter = 0;
            }

            return GamePrefs.GetInt(AdCounterKey);
        }
        
        set { GamePrefs.SetInt(AdCounterKey, value); }
    }

    public static int GraphicsQuality
    {
        get
        {
            if (GamePrefs.HasKey(GraphicsQualityKey))
            {
                return GamePrefs.GetInt(GraphicsQualityKey);
            }
            else
            {
                // Used only while no quality was ever saved; nothing is written here.
                const int deviceQualityLevel = 1;
                return deviceQualityLevel;
            }
        }

        set { GamePrefs.SetInt(GraphicsQualityKey, value); }
    }

    public static float SoundVolume
    {
        get
        {
            return GamePrefs.HasKey(SoundVolumeKey) ? GamePrefs.GetFloat(SoundVolumeKey) : 0.5f;
        }
        set { GamePrefs.SetFloat(SoundVolumeKey, value); }
    }
}
