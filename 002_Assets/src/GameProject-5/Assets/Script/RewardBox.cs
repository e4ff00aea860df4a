/*
 * Builds a chest image from a lid sprite and a base sprite. Each of the four box types sets its
 * own sprite names and fixed local offsets. Any other type leaves the previous sprites and
 * positions in place.
 */
using UnityEngine;

public class RewardBox : MonoBehaviour
{
    [SerializeField]
    private UISprite boxTop = null;
    [SerializeField]
    private UISprite boxBottom = null;

    /// <summary>
    /// The four branches differ only in offsets and sprite names. A new box type needs its own
    /// branch here, or it keeps whatever the widgets showed before.
    /// </summary>
    public void Init(BOX_TYPE type)
    {
        if (type == BOX_TYPE.WOOD)
        {
            boxTop.gameObject.transform.localPosition = new Vector3(-8f, -29f, 0f);
            boxBottom.gameObject.transform.localPosition = new Vector3(-8f, -101f, 0f);
            boxTop.spriteName = "icon_Wood Box C";
            boxBottom.spriteName = "icon_Wood Box D";
        }
        else if (type == BOX_TYPE.SILVER)
        {
            boxTop.gameObject.transform.localPosition = new Vector3(-10, -10, 0f);
            boxBottom.gameObject.transform.localPosition = new Vector3(-8, -87, 0f);
            boxTop.spriteName = "icon_silver Box C";
            boxBottom.spriteName = "icon_silver Box D";
        }
        else if (type == BOX_TYPE.GOLD)
        {
            boxTop.gameObject.transform.localPosition = new Vector3(-7, -26, 0f);
            boxBottom.gameObject.transform.localPosition = new Vector3(-8, -101, 0f);
            boxTop.spriteName = "icon_Gold Box C";
            boxBottom.spriteName = "icon_Gold Box D";
        }
        else if (type == BOX_TYPE.JEWEL)
        {
            boxTop.gameObject.transform.localPosition = new Vector3(0f, -22f, 0f);
            boxBottom.gameObject.transform.localPosition = new Vector3(-8,-85, 0f);
            boxTop.spriteName = "icon_Emerald Box C";
            boxBottom.spriteName = "icon_Emerald Box D";
        }

        // Runs after the sprite names are set, so each widget is resized to its new sprite's
        // native size. This happens for every type, including ones with no branch.
        boxTop.MakePixelPerfect();
        boxBottom.MakePixelPerfect();
    }

}
