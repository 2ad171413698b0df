/*
 * Shows the outcome of an account deletion in a window. On success, every local PlayerPrefs key is
 * wiped. Either outcome sets the message text and color, then reveals a button back to the Menu
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeleteAccountInProgressController : MonoBehaviour
{
    public Text Message;
    public Color SuccessfulColor;
    public Color UnSuccessfulColor;
    public GameObject BackToMenuButton;

    public void ShowDeleteAccountInProgressWindow()
    {
        gameObject.SetActive(true);
    }

    public void ShowDeleteSuccessfulMessage()
    {
        Message.color = SuccessfulColor;
        PlayerPrefs.DeleteAll();
        Message.text = "Account Deleted!";
        BackToMenuButton.SetActive(true);
    }

    public void ShowDeleteUnsuccessfulMessage()
    {
        Message.color = UnSuccessfulColor;
        Message.text = "Account Not Deleted - Connection Problem!";
        BackToMenuButton.SetActive(true);
    }

    public void BackToMainMenuClicked()
    {
        Application.LoadLevel("Menu");
    }
}
