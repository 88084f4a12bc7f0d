/*
 * Checks every touch against every tab each frame and sets the Tab.pushing flag that Tab reads.
 * Flags are cleared first, so a tab counts as pushed only while some touch is within reach of its
 * screen position.
 */
using UnityEngine;
using UnityEngine.UI;

public class TabControl : MonoBehaviour
{
    public Transform[] tabs;

    public Camera cameraView;

    public float buttonSize = 0.04f;


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        foreach (Transform tab in tabs)
        {
            tab.GetComponent<Tab>().pushing = false;
        }
        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {

                foreach (Transform tab in tabs)
                {
                    Vector3 tabScreenPos = cameraView.WorldToScreenPoint(tab.position);
                    Vector3 inputPos = Input.touches[i].position;

                    // The radius scales with screen width: buttonSize 0.04 on a 1080-pixel-wide
                    // screen accepts touches within 43.2 pixels. The distance is 3D, so the tab's
                    // camera depth (z from WorldToScreenPoint) also counts, because touch
                    // positions have z = 0.
                    if (Vector3.Distance(tabScreenPos, inputPos) < Screen.width * buttonSize)
                    {
                        tab.GetComponent<Tab>().pushing = true;
                    }
                }

            }
        }
    }
}
