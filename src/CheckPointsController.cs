/*
 * Tracks passage through an ordered set of checkpoints. Each passed checkpoint is deactivated, and
 * passing one while the previous one is still active marks the run as out of order. The final
 * checkpoint either finishes the race through GameController or starts the blinking warning text.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Image = UnityEngine.UI.Image;

public class CheckPointsController : MonoBehaviour
{

    public CheckPoint[] CheckPoints;
    public GameObject infoText;
    public Image warningImage;

    private int _currentCheckPointIndex;
    public bool isCheckPointOK;
    private bool isBlinking;

    // Start is called before the first frame update
    void Start()
    {
        isCheckPointOK = true;
        CheckPoints.First().gameObject.SetActive(true);
        isBlinking = false;
    }

    /// <summary>
    /// number must be the checkpoint's index in CheckPoints. For example, entering number 2 while
    /// CheckPoints[1] is still active sets isCheckPointOK to false for the rest of the run.
    /// </summary>
    public void RegisterCheckPoint(bool isFinalCheckPoint, int number)
    {

        if (isFinalCheckPoint)
        {
            if (isCheckPointOK)
                Game.GameController.RaceFinished();
            else
            {
                isBlinking = true;
                // Stopping coroutines first keeps only one BlinkText loop running.
                StopAllCoroutines();
                StartCoroutine(BlinkText());
            }
        }
        else
        {
            if (number > 0)
            {
                if (CheckPoints[number - 1].gameObject.activeSelf == true)
                {
                    isCheckPointOK = false;
                    isBlinking = true;
                    StopAllCoroutines();
                    StartCoroutine(BlinkText());
                    warningImage.gameObject.SetActive(true);
                }
            }

            CheckPoints[number].gameObject.SetActive(false);

        }
    }

    /// <summary>
    /// Toggles infoText every half second for as long as isBlinking is true.
    /// </summary>
    public IEnumerator BlinkText()
    {
        while (isBlinking)
        {
            infoText.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            infoText.SetActive(false);
            yield return new WaitForSeconds(0.5f);
        }
    }
}
