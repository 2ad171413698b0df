/*
 * Profile panel settings. The gyro steering toggle reads and writes
 * PlayerInfoPrefs.GyroScopeSteeringIsOn, and a button opens the privacy policy URL from GameInfo.
 */
using Assets.Scripts;
using UnityEngine;
using UnityEngine.UI;

public class PlayerProfileWindowController : MonoBehaviour
{
    public string PrivacyPolicyLink;
    public Toggle gyroSteeringToggle;

    void Start()
    {   
        gyroSteeringToggle.onValueChanged.AddListener(value =>
        {
            SetGyroscopeSteeringSetting(value);
        });

        // The listener is added first, so if isOn changes here, onValueChanged writes the stored
        // value straight back.
        gyroSteeringToggle.isOn = PlayerInfoPrefs.GyroScopeSteeringIsOn;
    }

	public void LoadPrivacyPolicyLink()
	{
        Application.OpenURL(GameInfo.PrivacyPolicyUrl);
	}

    public void SetGyroscopeSteeringSetting(bool value)
    {         
        PlayerInfoPrefs.GyroScopeSteeringIsOn = value;
    }

    public void SwitchMovingAimingPlacement()
    {     
    
    }
}
