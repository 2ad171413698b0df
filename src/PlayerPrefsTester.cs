#if !UNITY_WEBPLAYER
#endif
using UnityEngine;

public class PlayerPrefsTester:MonoBehaviour {

}
