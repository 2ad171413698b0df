/*
 * Holds a banner size in pixels and a list of button RectTransforms, both set in the Inspector.
 */
using System.Collections.Generic;
using UnityEngine;

public class Wp8GameUIAdjuster : MonoBehaviour
{
    public int SizeOfBannerInPixels;

    public List<RectTransform> ButtonsToBeAdjusted;

    private void Start()
    {       
    }
}
