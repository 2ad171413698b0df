/*
 * Shows a rewarded video for RewardedVideoPlacementId and raises OnRewardedVideoCompleted only
 * when the result is Finished, so a skipped or failed ad raises nothing; Start keeps the object
 * across scene loads.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsController : MonoBehaviour
{
    public delegate void RewardedVideoCompletedDelegate();

    public event RewardedVideoCompletedDelegate OnRewardedVideoCompleted;

    public string RewardedVideoPlacementId;

    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void ShowRewardedVideo()
    {
        Advertisement.Show(RewardedVideoPlacementId, new ShowOptions { resultCallback = HandleShowResult });
    }

    private void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished && OnRewardedVideoCompleted != null)
            OnRewardedVideoCompleted();
    }
}
