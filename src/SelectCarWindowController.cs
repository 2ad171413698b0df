/*
 * Drives the car-selection screen: browsing cars, counting collected car points and announcing
 * unlocks. Start picks the car whose type name matches PlayerInfoPrefs.CurrentCar. NextCar and
 * PreviusCar step through Cars by enum value and save the choice only for unlocked cars. Earning a
 * point increments the persisted count, marks that part collected and checks whether a car's
 * threshold was just reached. Timed hides run through Invoke by method name.
 */
using System.Linq;
using Assets;
using Assets.Scripts;
using UnityEngine;
using UnityEngine.UI;

public class SelectCarWindowController : MonoBehaviour
{
    public event ButtonClickedDelegate OnPlayButtonClicked;
    public event ButtonClickedDelegate OnBackButtonClicked;
    public event ButtonClickedDelegate OnFreePlayButtonClicked;

    public Transform ScrollPivotPosition;
    public Transform ScrollPivotPositionOnFreePlay;
    public Transform OnEnabledPositionOnFreePlay;
    public Transform OnEnabledPosition;
    
    public SlideAppearPanel TopPanel;
    public SlideAppearPanel BottomPanel;
    public SlideAppearPanel CarLockedPanel;
    public SlideAppearPanel GetCarPointsPanel;
    public SlideAppearPanel YouEarnedCarPointPanel;
    public SlideAppearPanel NewCarUnlockedPanel;
    public Image NewCarUnlockedImage;

    public CarMenuInfo[] Cars;
    public CarMenuInfo CurrentCar;

    public Text playerCarParts;

    public SmoothMovement CameraMovement;

    /// <summary>
    /// These handlers raise their events without a null check, so a subscriber must be attached
    /// before a button is pressed or a NullReferenceException follows.
    /// </summary>
    public void PlayButtonClicked()
    {
        OnPlayButtonClicked();
    }

    public void FreePlayButtonClicked()
    {
        OnFreePlayButtonClicked();
    }

    public void BackButtonClicked()
    {
        OnBackButtonClicked();
    }

    public void Show()
    {
        gameObject.SetActive(true);
        TopPanel.Show();
        BottomPanel.Show();
    }

    public void Hide()
    {
        TopPanel.Hide();
        BottomPanel.Hide();
    }

    void Start()
    {

        var chosenCar = PlayerInfoPrefs.CurrentCar;

        // First throws InvalidOperationException if no car's type name equals the stored string.
        CurrentCar = Cars.First(car => car.carType.ToString() == chosenCar);

        CurrentCar.Activate();
    }

    public void ShowGetCarPointsPanel()
    {
        GetCarPointsPanel.Show();
        CarLockedPanel.Hide();
    }

    public void ShowYouEarnedCarPointPanel()
    {
        // Points are capped at 15; once there, nothing is shown or counted.
        if (PlayerInfoPrefs.CarPointsCollected < 15)
        {
            YouEarnedCarPointPanel.Show();
            PlayerInfoPrefs.CarPointsCollected++;
            // Shows progress toward the current car, e.g. "4/10" after the fourth point when that
            // car needs ten.
            playerCarParts.text = PlayerInfoPrefs.CarPointsCollected + "/" + CurrentCar.carPointToUnlock;
            // The part number is the new count, so the third point marks part 3.
            PlayerInfoPrefs.SetWasPartCollected(PlayerInfoPrefs.CarPointsCollected, true);
            ShowNewCarUnlockedPanelIfCarWasUnlocked();
           

            Invoke("HideYouEarnedCarPointPanel", 2);
        }
    }

    public void HideGetCarPointsWindowByCancelButton()
    {
        GetCarPointsPanel.Hide();
        if (CurrentCar.isLocked())
            CarLockedPanel.Show();
    }

    public void HideGetCarPointsWindow()
    {
        GetCarPointsPanel.Hide();
    }

    public void ShowNewCarUnlockedPanelIfCarWasUnlocked()
    {
        HideGetCarPointsWindow();

        // Needs an exact match; since points rise by one, each threshold is met once. If two cars
        // share a threshold, the first in the array wins.
        CarMenuInfo car = Cars.FirstOrDefault(c => c.carPointToUnlock == PlayerInfoPrefs.CarPointsCollected);

        if (car != null)
        {
            NewCarUnlockedImage.sprite = car.CarImage;
            NewCarUnlockedPanel.Show();
            // Only the saved selection changes; CurrentCar and the displayed car stay as they
            // were.
            PlayerInfoPrefs.CurrentCar = car.carType.ToString();

            Invoke("HideNewCarUnlockedPanel", 2);
        }
        else
        {
            if (CurrentCar.isLocked())
                CarLockedPanel.Show();
        }
    }

    void HideNewCarUnlockedPanel()
    {
        NewCarUnlockedPanel.Hide();

        if (CurrentCar.isLocked())
            CarLockedPanel.Show();
    }

    public void HideYouEarnedCarPointPanel()
    {
        YouEarnedCarPointPanel.Hide();
    }

    public void NextCar()
    {
        // Stops at the last car instead of wrapping around.
        if (CurrentCar.carType != Cars.Last().carType)
        {
            CurrentCar.Disactivate();
            CurrentCar = GetNextCar();
            if (!CurrentCar.isLocked())
            {
                // A locked car is shown with the lock panel and progress but never saved, so the
                // previous saved choice remains.
                PlayerInfoPrefs.CurrentCar = CurrentCar.carType.ToString();
                CarLockedPanel.Hide();
            }
            else
            {
                CarLockedPanel.Show();
                playerCarParts.text = PlayerInfoPrefs.CarPointsCollected + "/" + CurrentCar.carPointToUnlock;
            }


            CurrentCar.Activate();
        }
    }

    public void PreviusCar()
    {
        if (CurrentCar.carType != Cars.First().carType)
        {
            CurrentCar.Disactivate();
            CurrentCar = GetPrevCar();
            if (!CurrentCar.isLocked())
            {
                PlayerInfoPrefs.CurrentCar = CurrentCar.carType.ToString();
                CarLockedPanel.Hide();
            }
            else
            {
                CarLockedPanel.Show();
                playerCarParts.text = PlayerInfoPrefs.CarPointsCollected + "/" + CurrentCar.carPointToUnlock;
            }


            CurrentCar.Activate();
        }
    }

    CarMenuInfo GetNextCar()
    {
        // Indexes Cars by the enum's integer value, so element i must have carType i; type 2 steps
        // to Cars[3].
        return Cars[(int)(CurrentCar.carType + 1)];
    }

    CarMenuInfo GetPrevCar()
    {
        return Cars[(int)(CurrentCar.carType - 1)];
    }
}
