/*
 * Flashes a set of RawImages in a colour and fades them to the same hue at zero alpha over delay
 * seconds. shoot sets the colour and restarts the fade, and Update lerps from the current colour
 * each frame. Keep delay above zero, because the lerp divides by it.
 */
using UnityEngine;
using UnityEngine.UI;

public class LightControl : MonoBehaviour
{
    public static LightControl lightControl;

    private float delta;

    public float delay = 1.0f;

    public RawImage[] lights;
    public Color targetColor;
    public float lightIntensity = 1.0f;

    // Use this for initialization
    void OnEnable()
    {
        lightControl = this;
        delta = 0.0f;
    }

    // Update is called once per frame
    void Update()
    {
        // Re-registers every frame, so the most recently updated enabled instance receives shoot
        // calls.
        if (lightControl != this)
        {
            lightControl = this;
        }
        delta += Time.deltaTime;
        if (delta > delay)
        {
            delta = delay;
        }

        foreach (RawImage image in lights)
        {
            // t rises from 0 to 1 over delay seconds. Because each frame lerps from the colour
            // left by the previous one, the fade speeds up and ends fully transparent.
            image.color = Color.Lerp(image.color, new Color(targetColor.r, targetColor.g, targetColor.b, 0f), delta / delay);
        }
    }

    public void shoot(float length, Color color)
    {
        targetColor = color;
        foreach (RawImage image in lights)
        {
            image.color = color;
        }
        delta = 0.0f;
    }
}
