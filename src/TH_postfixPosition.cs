/*
 * Each frame, keeps this object to the right of the Rank text, spaced by screen width and text
 * length.
 */
using UnityEngine;

public class TH_postfixPosition : MonoBehaviour
{

    public Transform Rank;

    public float distance = 1.0f;
    public float startDistance = 1.0f;


    void Update()
    {
        // At width 800 with both distances 1 and text "12": x = Rank.x + 1*3 + 1*1*2 = Rank.x + 5.
        float x = Rank.position.x + startDistance * (2 + Screen.width / 800f) + distance * (Screen.width / 800f) * Rank.GetComponent<UnityEngine.UI.Text>().text.Length;
        transform.position = new Vector3(x, transform.position.y, 0.0f);
    }
}
