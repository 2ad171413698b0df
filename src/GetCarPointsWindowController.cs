using UnityEngine;

public class GetCarPointsWindowController : MonoBehaviour
{
    public GameObject WatchRewardedVideos;
    // Start is called before the first frame update
    void Start()
    {
    }
}
