/*
 * Gates entry to the "Menu" scene behind privacy-policy consent. Two seconds after Start, the
 * persisted consent flag is checked: if it is set, the advert, ads and loading objects are
 * activated and the menu loads; otherwise the policy window appears. Agreeing raises
 * OnPrivacyWasAccepted, stores consent and then takes the same activation and load path.
 */
using Assets.Scripts;
using UnityEngine;

public class PolicyController : MonoBehaviour
{
    public delegate void PrivacyWasAcceptedDelegate();

    public event PrivacyWasAcceptedDelegate OnPrivacyWasAccepted;

    const string HasPlayerAgreedToPolicyKey = "HasPlayerAgreedToPolicyKey";

    public static  bool HasPlayerAgreedToPolicyKeyInPrefs
    {
        get { return GamePrefs.GetBool(HasPlayerAgreedToPolicyKey); }
        set { GamePrefs.SetBool(HasPlayerAgreedToPolicyKey, value); }
    }

    public GameObject PolicyWindow;
    public GameObject PolicyMessage;
    public GameObject Adverts;
    public GameObject UnityAds;
    public GameObject Loading;


    // Use this for initialization
	void Start ()
	{
	    // Invoke finds the method by its name string, so renaming LoadMenuOrPrivacyPolicy breaks
	    // this delayed call without a compile error.
	    Invoke("LoadMenuOrPrivacyPolicy", 2f);
	}

    public void LoadMenuOrPrivacyPolicy()
    {
        if (HasPlayerAgreedToPolicyKeyInPrefs)
        {
            Adverts.SetActive(true);
            UnityAds.SetActive(true);
            Loading.SetActive(true);
            LoadMenu();
            
        }
        else
        {
            ShowPolicyWindow();
        }
    }

    public void LoadMenu()
    {
        Application.LoadLevel("Menu");
    }

    public void ShowPolicyWindow()
    {
        PolicyWindow.SetActive(true);
    }

    public void OpenPrivacyPolicy()
    {
        Application.OpenURL(GameInfo.PrivacyPolicyUrl);
    }

    public void IAgreeButtonClicked()
    {
        // An event with no subscribers is null, hence the check before raising it.
        if (OnPrivacyWasAccepted != null)
            OnPrivacyWasAccepted();

        PolicyMessage.SetActive(false);

        // Saved before the scene loads, so later launches skip the policy window.
        HasPlayerAgreedToPolicyKeyInPrefs = true;
        Adverts.SetActive(true);
        UnityAds.SetActive(true);
        Loading.SetActive(true);

        LoadMenu();
    }
}
