/*
 * Slides the game-mode menu's top and bottom panels in one second after Start and out on Hide, and
 * forwards a ranking-race press to OnRankingRaceButtonClicked subscribers.
 */
using Assets;
using Assets.Scripts;
using UnityEngine;

public class SelectGameModeWindowController : WindowController
{
    public event ButtonClickedDelegate OnRankingRaceButtonClicked;
    public event ButtonClickedDelegate OnFreePlayButtonClicked;

    public Transform ScrollPivotPosition;
    public SlideAppearPanel TopPanel;
    public SlideAppearPanel BottomPanel;

    void Start()
    {
        // Show is called by name, so renaming it silently breaks this delayed call.
        Invoke("Show", 1);
    }

    public void Show()
    {
        TopPanel.Show();
        BottomPanel.Show();
    }

    public void Hide()
    {
        TopPanel.Hide();
        BottomPanel.Hide();
    }

    public void RankingRaceButtonClicked()
    {
        // Raised with no null check, so a subscriber must exist first.
        OnRankingRaceButtonClicked();
    }

}
