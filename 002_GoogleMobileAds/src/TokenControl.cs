/*
 * Colours a draggable move token by the name of its parent slot and records the move in
 * GameControl. Update watches for parent changes and calls setColor on each one. setColor picks
 * the pink, yellow or blue sprite for matching parent names, and the default sprite otherwise. For
 * coloured parents, findChildPos finds the parent's position among the grandparent's children. It
 * then writes move to the matching Tab1 to Tab6 field and the token's icon to moveIcons at that
 * position.
 */
using UnityEngine;
using UnityEngine.UI; // Required when Using UI elements.

public class TokenControl : MonoBehaviour
{
    public Sprite defaultButton;
    public Sprite pinkButton;
    public Sprite yellowButton;
    public Sprite blueButton;

    public bool locked = true;
    public Transform lockObject;
    public RawImage ri;

    public int move;

    /// <summary>
    /// Start unlocks at once, so the lock object is hidden and locked is false from the first
    /// frame.
    /// </summary>
    void Start()
    {
        unlock();
    }
    void unlock()
    {
        lockObject.gameObject.SetActive(false);
        locked = false;
    }

    void findChildPos()
    {
        int currentIndex = 0;
        // Siblings of the parent are counted in hierarchy order, and each is matched by its first
        // child. If the token is not its parent's first child, nothing matches and nothing is
        // written.
        foreach (Transform child in transform.parent.parent)
        {
            if (child.childCount > 0 && child.GetChild(0) == transform)
            {
                // Positions 0 to 5 map to Tab1 to Tab6 and moveIcons[0] to [5]; a parent at
                // position 6 or later matches but writes nothing. Example: a token under the third
                // slot sets Tab3 and moveIcons[2].
                if (currentIndex == 0)
                {
                    GameControl.gameControl.Tab1 = move;
                    // The icon comes from the token's own first child, not from ri.
                    GameControl.gameControl.moveIcons[0] = transform.GetChild(0).GetComponent<RawImage>().texture;
                }
                else if (currentIndex == 1)
                {
                    GameControl.gameControl.Tab2 = move;
                    GameControl.gameControl.moveIcons[1] = transform.GetChild(0).GetComponent<RawImage>().texture;
                }
                else if (currentIndex == 2)
                {
                    GameControl.gameControl.Tab3 = move;
                    GameControl.gameControl.moveIcons[2] = transform.GetChild(0).GetComponent<RawImage>().texture;
                }
                else if (currentIndex == 3)
                {
                    GameControl.gameControl.Tab4 = move;
                    GameControl.gameControl.moveIcons[3] = transform.GetChild(0).GetComponent<RawImage>().texture;
                }
                else if (currentIndex == 4)
                {
                    GameControl.gameControl.Tab5 = move;
                    GameControl.gameControl.moveIcons[4] = transform.GetChild(0).GetComponent<RawImage>().texture;
                }
                else if (currentIndex == 5)
                {
                    GameControl.gameControl.Tab6 = move;
                    GameControl.gameControl.moveIcons[5] = transform.GetChild(0).GetComponent<RawImage>().texture;
                }

                break;

            }
            currentIndex++;
        }
    }

    void setColor()
    {
        //if parent is pink then set button to pink and calculate position
        if (transform.parent.name == "Pink")
        {
            ri.texture = pinkButton.texture;
            findChildPos();
        }
        else if (transform.parent.name == "Yellow")
        {
            ri.texture = yellowButton.texture;
            findChildPos();
        }
        else if (transform.parent.name == "Blue")
        {
            ri.texture = blueButton.texture;
            findChildPos();
        }
        else
        {
            ri.texture = defaultButton.texture;
        }
    }

    /// <summary>
    /// It starts null, so the first Update runs setColor once whenever the token has a parent.
    /// </summary>
    Transform previousParent; // Do not include in editor

    void Update()
    {
        if (previousParent != transform.parent)
        {
            previousParent = transform.parent;
            setColor();
        }
    }
}
