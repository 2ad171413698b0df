using UnityEngine;
using Assets.Scripts;


public class GameInfoInitializer : MonoBehaviour
{
    public string GameName;
    public string GameVersion;
    public string MoreGamesGooglePlay;
    public string MoreGamesAppStore;
    public string MoreGamesWP8;
    public string PrivacyPolicyLink;

    public bool DeletePrefs;


	// Use this for initialization
	void Start()
    {
        PlayerInfoPrefs.CurrentTrack = TrackInfo.TrackType.Track01.ToString();

        GameInfo.InstalledGameVersion = GameVersion;
        GameInfo.PrivacyPolicyUrl = PrivacyPolicyLink;
#if UNITY_ANDROID
        GameInfo.MoreGamesUrl = MoreGamesGooglePlay;
#else
        GameInfo.MoreGamesUrl = MoreGamesAppStore;
#endif
    }
}
