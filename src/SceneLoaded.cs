/*
 * In Test mode it sets WasGamePlayedInThisSession and returns before reading the last scene name.
 * That name reads as an empty string if it was never saved.
 */
using UnityEngine;

public class SceneLoaded : MonoBehaviour
{
    private string _lastSceneLoadedKey = "LastSceneLoaded";
    public bool WasGamePlayedInThisSession;
    public bool Test;

    // Start is called before the first frame update
    void Start()
    {
        if (Test)
        {
            WasGamePlayedInThisSession = true;
            return;
        }
        string lastLoadedScene = PlayerPrefs.GetString(_lastSceneLoadedKey);
    }
}
