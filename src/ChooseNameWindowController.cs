/*
 * Lets the player set a nick and saves it to PlayerInfoPrefs. It copies the nick to the ranking
 * and profile labels, then raises OnNameChosen.
 */
using Assets.Scripts;
using UnityEngine;
using UnityEngine.UI;

public class ChooseNameWindowController : MonoBehaviour
{
    public delegate void NameChosenDelegate();

    public event NameChosenDelegate OnNameChosen;

    public Text PlayerNameInput;
    public Text InputPlaceHolder;

    public InputField nameInputField;

    public Text NameInRankingWindow;
    public Text NameInProfilePanel;

    public void Start()
    {
        if (PlayerInfoPrefs.HasNameBeenChoosen())
        {
            // The stored nick fills the placeholder, which SaveNameClicked falls back to when the
            // field is empty.
            InputPlaceHolder.text = PlayerInfoPrefs.Nick;
            PlayerNameInput.text = PlayerInfoPrefs.Nick;

            NameInRankingWindow.text = PlayerInfoPrefs.Nick;
            NameInProfilePanel.text = PlayerInfoPrefs.Nick;
        }
    }

    public void FocuseOnInput()
    {
        nameInputField.Select();
        nameInputField.ActivateInputField();
    }

    public void SaveNameClicked()
    {        
        string nameToBeChosen;

        // Example: with nothing typed and placeholder "Racer", "Racer" is saved. Before any name
        // exists, the placeholder keeps its scene text.
        if (PlayerNameInput.text.Length < 1)
        {
            nameToBeChosen = InputPlaceHolder.text;
        }
        else
        {
            nameToBeChosen = PlayerNameInput.text;
        }

        //Name
        PlayerInfoPrefs.Nick = nameToBeChosen;

        NameInRankingWindow.text = nameToBeChosen;
        NameInProfilePanel.text = nameToBeChosen;

        // RankingWindowController handles this by hiding the name panel and renaming the player's
        // cached leaderboard entries.
        OnNameChosen();
    }
}
