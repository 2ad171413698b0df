/*
 * Handles pause, restart and rate-window buttons by toggling canvases and Time.timeScale, and
 * opens pages whose addresses come from GameInfo.
 */
using UnityEngine;
public class InGameMenuController : MonoBehaviour
{
    public GameObject MenuCanvas;
    public GameObject RateCanvas;
    public GameObject RateStars;

    void Update()
    {
    }

    public void Reload()
    {
        // timeScale is global and carries into the loaded scene, so without this a reload from the
        // paused menu would start frozen.
        Time.timeScale = 1;
        Application.LoadLevel(1);
    }

    public void Play()
    {
        Time.timeScale = 1;
        MenuCanvas.SetActive(false);
        Application.LoadLevel(0);
    }

    public void ShowMenu()
    {
        MenuCanvas.SetActive(true);
        // Hides the object holding this script, so its own controls vanish while the menu shows;
        // CloseMenu re-enables it.
        gameObject.SetActive(false);
        // Pausing freezes all deltaTime-driven motion until Play, Reload or CloseMenu resets it.
        Time.timeScale = 0;
    }

    public void CloseMenu()
    {
        MenuCanvas.SetActive(false);
        gameObject.SetActive(true);
        Time.timeScale = 1;
    }

    public void CloseRate()
    {
        RateCanvas.SetActive(false);
        MenuCanvas.SetActive(true);
    }

    public void ShowRateWindow()
    {
        MenuCanvas.SetActive(false);
        RateCanvas.SetActive(true);
    }

    public void LoadPrivacyPolicy()
    {
        Application.OpenURL(GameInfo.PrivacyPolicyUrl);
    }

    public void LoadMoreGamesPage()
    {
        Application.OpenURL(GameInfo.MoreGamesUrl);
    }

    public void ShowText(GameObject text)
    {
        text.SetActive(true);
        RateStars.SetActive(false);
    }
}
