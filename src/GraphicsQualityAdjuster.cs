/*
 * Applies one of three graphics presets chosen by a UI slider, and keeps the chosen level in
 * GameInfo.GraphicsQuality. Start restores the stored level to the slider, applies it once, and
 * then re-applies on every slider change. UpdateQuality truncates the slider value to an enum
 * level, runs the matching preset, and writes the level back. Each preset sets the camera far
 * plane, the directional light's shadows and the detail and tree distances on every listed
 * terrain, with the tree distance tied to the far plane.
 */
using UnityEngine;
using UnityEngine.UI;

public class GraphicsQualityAdjuster : MonoBehaviour
{
    public Camera Camera;
    public Light DirectionaLight;
    public Terrain[] Terrian;
    public Slider QualitySlider;

    public Quality quality;
    public enum Quality
    {
        Low,
        Medium,
        High
    }
    // Start is called before the first frame update
    void Start()
    {
        quality = (Quality)GameInfo.GraphicsQuality;
        // The slider is set before the listener is attached, so this assignment cannot trigger
        // UpdateQuality; the explicit call on the next line applies the preset instead.
        QualitySlider.value = GameInfo.GraphicsQuality;
        UpdateQuality();

        QualitySlider.onValueChanged.AddListener(b =>
        {
            UpdateQuality();
        });
    }

    private void UpdateQuality()
    {
        // The cast truncates, so a slider at 1.7 becomes 1, which is Medium; a value outside 0–2
        // reaches the default case and gets the Medium preset.
        quality = (Quality)(int)QualitySlider.value;

        switch (quality)
        {
            case Quality.Low:
                SetLowQuality();
                break;
            case Quality.Medium:
                SetMediumQuality();
                break;
            case Quality.High:
                SetHighQuality();
                break;
            default:
                SetMediumQuality();
                break;
        }

        // Storing the level here means the next Start restores whatever was last applied.
        GameInfo.GraphicsQuality = (int)quality;
    }

    private void SetLowQuality()
    {
        Camera.far = 100f;
        DirectionaLight.shadows = LightShadows.None;
        foreach (Terrain item in Terrian)
        {
            item.detailObjectDistance = 40;
            item.detailObjectDensity = 0.2f;

            // Trees are drawn out to the far plane just set, for example 100 units on Low.
            item.treeDistance = Camera.far;
            item.treeBillboardDistance = 25;
            item.treeCrossFadeLength = 30;
        }
    }
    private void SetMediumQuality()
    {
        Camera.far = 150f;
        DirectionaLight.shadows = LightShadows.None;
        foreach (Terrain item in Terrian)
        {
            item.detailObjectDistance = 50;
            item.detailObjectDensity = 0.7f;

            item.treeDistance = Camera.far;
            item.treeBillboardDistance = 35;
            item.treeCrossFadeLength = 45;
        }
    }
    private void SetHighQuality()
    {
        Camera.far = 200f;
        // High is the only preset that turns shadows on.
        DirectionaLight.shadows = LightShadows.Hard;
        foreach (Terrain item in Terrian)
        {
            item.detailObjectDistance = 80;
            item.detailObjectDensity = 1f;

            item.treeDistance = Camera.far;
            item.treeBillboardDistance = 80;
            item.treeCrossFadeLength = 45;
        }
    }

}
