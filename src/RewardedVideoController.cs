/*
 * Connects a UnityAdsController found in the scene to the car select window. A button call shows a
 * rewarded video, and a completed video opens the earned car point panel.
 */
using UnityEngine;

public class RewardedVideoController : MonoBehaviour
{    
    private UnityAdsController _unityAdsController;

    public SelectCarWindowController SelectCarWindowController;

    // Use this for initialization
    void Start()
    {
        // Looked up once at start. Without one, ShowRewardedVideo only logs.
        _unityAdsController = FindObjectOfType<UnityAdsController>();

        if (_unityAdsController != null)
        {
            _unityAdsController.OnRewardedVideoCompleted += ShowWindowAfterCompletedVideo;
            Debug.Log("### UNITY ADS CONTROLLER FOUND AND EVENTS ARE ADDED");
            Debug.Log("### UNITY ADS CONTROLLER IS ACTIVE:" + _unityAdsController.isActiveAndEnabled);
        }
        else
            Debug.Log("### COULD NOT FIND UNITY ADS CONTROLLER");
    }

    public void ShowWindowAfterCompletedVideo()
    {
        SelectCarWindowController.ShowYouEarnedCarPointPanel();
    }

    public void ShowRewardedVideo()
    {
        Debug.Log("### REWARDED VIDEO BUTTON WAS CLICKED");

        if (_unityAdsController != null)
        {            
            Debug.Log("### UNITY ADS CONTROLLER ISN'T NULL AND AD SHOULD SHOW");
            _unityAdsController.ShowRewardedVideo();
        }
    }  

    /// <summary>
    /// Unsubscribing stops the ads controller from calling ShowWindowAfterCompletedVideo on this
    /// destroyed component.
    /// </summary>
    private void OnDestroy()
    {
        if (_unityAdsController != null)
            _unityAdsController.OnRewardedVideoCompleted -= ShowWindowAfterCompletedVideo;
    }
}
