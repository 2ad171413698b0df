/*
 * Handles the in-game menu buttons. It pauses by setting Time.timeScale to 0 and showing the menu
 * canvas, and it resumes, reloads or leaves the scene. It also swaps between the menu and rating
 * canvases and opens the privacy-policy and more-games URLs held in GameInfo. Each scene-loading
 * method resets timeScale to 1 first, so the next scene does not start frozen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameMenuController : MonoBehaviour
{
    public GameObject MenuCanvas;
    public GameObject RateCanvas;
    public GameObject RateStars;

    /// <summary>
    /// Static, so it outlives scene loads; Start clears it so a reload after ShowMenu does not
    /// begin paused.
    /// </summary>
    public static bool isPaused = false;

    void Start()
    {
        isPaused = false;
    }

    void Update()
    {

    }

    public void Reload()
    {
        Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevelName);
    }

    public void Play()
    {
        Time.timeScale = 1;
        MenuCanvas.SetActive(false);
        // Loads the scene at build index 0, not by name.
        Application.LoadLevel(0);
    }

    public void GoToMainMenu()
    {
        Time.timeScale = 1;
        Application.LoadLevel("Menu");
    }

    public void ShowMenu()
    {
        // Stays frozen until CloseMenu, or leaving the scene, restores timeScale to 1.
        Time.timeScale = 0;
        isPaused = true;
        MenuCanvas.SetActive(true);
    }

    public void CloseMenu()
    {
        MenuCanvas.SetActive(false);
        gameObject.SetActive(true);
        Time.timeScale = 1;
        isPaused = false;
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
