/*
 * Click deactivates every objectToHide and then activates every objectToShow, so an object listed
 * in both ends up shown.
 */
using UnityEngine;

public class MUI_click_ShowHideObjects : MonoBehaviour
{
    public GameObject[] objectToHide;
    public GameObject[] objectToShow;

    void Click()
    {
        foreach (GameObject g in objectToHide)
            g.SetActive(false);
        foreach (GameObject g in objectToShow)
            g.SetActive(true);
    }
}
