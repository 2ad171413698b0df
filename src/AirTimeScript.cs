/*
 * Shows an air-time readout once the bike has been off the ground for over 0.4 s without crashing,
 * flashing a random praise word about every second. It also spawns a flip label when DetectTrigger
 * reports a backflip or forwardflip. Update checks for flips and pins two markers 5 units above
 * and below the bike. It then either refreshes the readout or, after the jump ends, starts
 * RemoveText, which plays the canvas's "end" trigger and hides it after a delay.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class AirTimeScript : MonoBehaviour
{
    public GameObject AirTimeCanvas;
    public GameObject Bike;
    public GameObject FlipHelp;
    public GameObject FlipTop;
    public GameObject FlipTop2;
    BikeControl myBK;
    TimeSpan AirTime;
    public Text SecondsInAir;
    public Text MiliSecondsInAir;

    public GameObject SpecialText;
    public GameObject FlipText;
    Text SpecialTextText;
    Text FlipTextText;
    DetectTrigger myDT;

   
    string[] CoolTexts = { "WOW!", "AMAZING!", "GREAT!", "FANTASTIC!","INCREDIBLE!","MAGNIFICENT!" };
    string[] FlipTexts = { "Backflip!", "Forwardflip!"};
    float TempTimeTextAir;
    float TempTimeFlip;
    Animator anim;
    bool doneCoroutine = true;
    bool started = false;
    // Use this for initialization
    void Start()
    {
        SpecialTextText = SpecialText.GetComponent<Text>();
        FlipTextText = FlipText.GetComponent<Text>();
        myBK = Bike.GetComponent<BikeControl>();
        myDT = FlipHelp.GetComponent<DetectTrigger>();
        anim = AirTimeCanvas.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        CheckIfFlip();
        ConstraintFlipTop();
        if (myBK.notGroundedTime > .4f && doneCoroutine && !myBK.crash)
        {
            // TempTimeTextAir accumulates airborne time; past one second it drops by 1 and a new
            // word appears, so long jumps get one roughly each second.
            if (TempTimeTextAir > 1f)
            {
                TempTimeTextAir -= 1;
                SpecialTextText.text = CoolTexts[UnityEngine.Random.Range(0, CoolTexts.Length)];
                // Switching off and on within the frame makes the object's enable-time behaviour
                // run again for each new word.
                SpecialText.SetActive(false);
                SpecialText.SetActive(true);
            }
            else
            {
                TempTimeTextAir += Time.deltaTime;
            }
            started = true;
            AirTime = TimeSpan.FromSeconds(myBK.notGroundedTime);
            // At 1.05 s this shows 1 and 050.
            SecondsInAir.text = AirTime.Seconds.ToString("D1");
            MiliSecondsInAir.text = AirTime.Milliseconds.ToString("D3");
            AirTimeCanvas.SetActive(true);
        }
        else if(started && doneCoroutine)
        {
            StartCoroutine(RemoveText(0.8f));
        }
    }

    void CheckIfFlip()
    {
        TempTimeFlip += Time.deltaTime;
        if (myDT.backflip  || myDT.forwardflip)
        {
            // A label needs 0.1 s since the last one and 0.2 s airborne; ResetFlips then clears
            // the flags so one flip yields one label.
            if (TempTimeFlip > .1f && myBK.notGroundedTime > .2f)
            {
                if (myDT.backflip)
                {
                    FlipTextText.text = FlipTexts[0];
                }
                else if (myDT.forwardflip)
                {
                    FlipTextText.text = FlipTexts[1];
                }
                TempTimeFlip = 0;
                // The copy takes the text just set on FlipText, is parented here and is destroyed
                // after 2 s.
                GameObject flipTmp = Instantiate(FlipText, transform.position, transform.rotation);
                flipTmp.transform.parent = gameObject.transform;
                Destroy(flipTmp, 2f);
                ResetFlips();
            }
        }
    }

    void ConstraintFlipTop()
    {
        FlipTop.transform.position = new Vector3(Bike.transform.position.x, Bike.transform.position.y + 5, Bike.transform.position.z);
        FlipTop2.transform.position = new Vector3(Bike.transform.position.x, Bike.transform.position.y - 5, Bike.transform.position.z);
    }

    void ResetFlips()
    {
        myDT.flipped = false;
        myDT.flipped2 = false;
        myDT.forwardflip = false;
        myDT.backflip = false;
        myDT.flipTime = false;
        myDT.time = 0f;
    }

    IEnumerator RemoveText(float waitTime)
    {
        ResetFlips();
        TempTimeTextAir = 0;
        doneCoroutine = false;
        anim.SetTrigger("end");
        yield return new WaitForSeconds(waitTime);
        AirTimeCanvas.SetActive(false);
        started = false;
        doneCoroutine = true;
    }
}
