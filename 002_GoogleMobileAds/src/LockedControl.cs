/*
 * Handles a purchase popup for a locked item paid for in stars. setItem stores the cost and item
 * name, opens the popup and builds a preview copy of the item's prefab under previewObject,
 * keeping only the previous preview's replacement. unlock checks the stars in GameControl. If
 * there are enough, it writes the new balance to PlayerPrefs and reads it back so both agree. It
 * then stores an empty string under the item's name, closes the popup and hides this object's
 * second child. render shows or hides every direct child, and Start hides them all.
 */
using UnityEngine;
using UnityEngine.UI;

public class LockedControl : MonoBehaviour
{
    public static LockedControl lockedControl;

    public Text costText;
    public int cost;
    public Transform previewObject;
    public string itemName;

    public ChangeSkin changeSkin;

    // Use this for initialization
    void Start()
    {
        lockedControl = this;
        render(false);
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void unlock()
    {
        if (GameControl.gameControl.stars >= cost)
        {
            // The balance is written to PlayerPrefs first and then read back into GameControl.
            PlayerPrefs.SetInt("stars", GameControl.gameControl.stars - cost);
            GameControl.gameControl.stars = PlayerPrefs.GetInt("stars");
            // The item is marked by saving its key with an empty string value.
            PlayerPrefs.SetString(itemName, string.Empty);
            render(false);
            //disable locked prefab lock
            transform.GetChild(1).gameObject.SetActive(false);
            print("Purchased item!");
        }
        else
        {
            print("Not Enough Funds!");
        }
    }

    public void cancel()
    {
        render(false);
    }

    public void setItem(int amount, Transform prefab, string itemNameTemp, ChangeSkin changeSkinTemp)
    {
        //used prior to calling render
        changeSkin = changeSkinTemp;

        // The popup is shown before its fields are filled, which all happens in the same frame.
        render(true);

        itemName = itemNameTemp;
        costText.text = amount.ToString();
        cost = amount;
        // Only the first child of previewObject is replaced, so one preview is kept at a time.
        if (previewObject.childCount > 0)
        {
            Destroy(previewObject.GetChild(0).gameObject);
        }
        // The copy loses its ButtonControl and Animation components, so the preview cannot be
        // clicked or animated.
        Transform obj = Instantiate(prefab);
        //lock prefab has extra components we need to avoid
        Destroy(obj.GetComponent<ButtonControl>());
        Destroy(obj.GetComponent<Animation>());
        //disable locked prefab lock
        obj.GetChild(1).gameObject.SetActive(false);
        //show preview without blur
        obj.GetChild(0).GetComponent<RawImage>().color = new Color(1f, 1f, 1f, 1f);

        // Position and scale are reset after parenting, so the preview sits at the preview anchor
        // at unit size.
        obj.SetParent(previewObject);
        obj.localPosition = Vector3.zero;
        obj.localScale = Vector3.one;
    }

    public void render(bool show)
    {
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(show);
        }
    }
}
