/*
 * Lays out a glass and its juice image for a level: both take their sprite's native size, move to
 * fixed offsets for levels 1 to 3, and the juice fill is emptied.
 */
using UnityEngine;
using UnityEngine.UI;


public class Glass : MonoBehaviour
{
    public float JuicePosS;
    public float JuicePosE;
    public Image img_Glass;
    public Image img_Juice;

    public void SetSize(int level)
    {
        img_Glass.SetNativeSize();
        img_Juice.SetNativeSize();
        if (level == 1)
        {
            img_Glass.GetComponent<RectTransform>().localPosition = new Vector3(0, 10, 0);
            img_Juice.GetComponent<RectTransform>().localPosition = new Vector3(-10.8f, -26.3f, 0);
        }
        else if (level == 2)
        {
            img_Glass.GetComponent<RectTransform>().localPosition = new Vector3(0.7f, 7.5f, 0);
            img_Juice.GetComponent<RectTransform>().localPosition = new Vector3(-10.8f, -18.3f, 0);
        }
        else if (level == 3)
        {
            img_Glass.GetComponent<RectTransform>().localPosition = new Vector3(-1.7f, 14.9f, 0);
            img_Juice.GetComponent<RectTransform>().localPosition = new Vector3(-10f, -25f, 0);
        }
        // The fill is reset for every level, including levels outside 1 to 3, which keep their
        // current positions.
        img_Juice.fillAmount = 0;
    }
}
