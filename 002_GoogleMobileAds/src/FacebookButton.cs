using UnityEngine;

public class FacebookButton : MonoBehaviour
{


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Hands the page address to the platform to open outside the game.
    /// </summary>
    public void openFacebook()
    {
        Application.OpenURL("https://www.facebook.com/examplepage/?fref=ts");
    }
}
