/*
 * Keeps at least one of eight toggles switched on. Each frame Update counts the toggles that are
 * on and acts only when that count changes. When exactly one is on, that toggle is made
 * non-interactable, so the user cannot switch off the last selection. Any other count makes all
 * eight interactable again.
 */
using UnityEngine;

public class SettingOwnTimes : MonoBehaviour
{
    public UnityEngine.UI.Toggle tglOwnTime1;
    public UnityEngine.UI.Toggle tglOwnTime2;
    public UnityEngine.UI.Toggle tglOwnTime3;
    public UnityEngine.UI.Toggle tglOwnTime4;
    public UnityEngine.UI.Toggle tglOwnTime5;
    public UnityEngine.UI.Toggle tglOwnTime6;
    public UnityEngine.UI.Toggle tglOwnTime7;
    public UnityEngine.UI.Toggle tglOwnTime8;

    /// <summary>
    /// Count from the previous frame. It starts at 0, so a first frame that already has one toggle
    /// on counts as a change and locks that toggle.
    /// </summary>
    int iCountSelectedPrev = 0;

	/**
	 * @brief Count selected toggles
	 *
	 */

    int CountSelectedOwnTimes()
    {
        // The result is 0 to 8, and Update compares it with the previous frame's count.
        int iCount = 0;

        if(tglOwnTime1.isOn)
        {
            iCount++;
        }
        if(tglOwnTime2.isOn)
        {
            iCount++;
        }
        if(tglOwnTime3.isOn)
        {
            iCount++;
        }
        if(tglOwnTime4.isOn)
        {
            iCount++;
        }
        if(tglOwnTime5.isOn)
        {
            iCount++;
        }
        if(tglOwnTime6.isOn)
        {
            iCount++;
        }
        if(tglOwnTime7.isOn)
        {
            iCount++;
        }
        if(tglOwnTime8.isOn)
        {
            iCount++;
        }
        return iCount; // number of toggles On.
    }

	/**
	 * @brief Disable toggle buttons
	 *
	 */
    private void DisableSelectedOwnTimes()
    {
        // Locks only the toggles that are on. Update calls this only when the count is exactly
        // one, so it locks that single toggle.
        if(tglOwnTime1.isOn)
        {
            tglOwnTime1.interactable = false;
        }
       if(tglOwnTime2.isOn)
        {
            tglOwnTime2.interactable = false;
        }
        if(tglOwnTime3.isOn)
        {
            tglOwnTime3.interactable = false;
        }
        if(tglOwnTime4.isOn)
        {
            tglOwnTime4.interactable = false;
        }
        if(tglOwnTime5.isOn)
        {
            tglOwnTime5.interactable = false;
        }
        if(tglOwnTime6.isOn)
        {
            tglOwnTime6.interactable = false;
        }
        if(tglOwnTime7.isOn)
        {
            tglOwnTime7.interactable = false;
        }
        if(tglOwnTime8.isOn)
        {
            tglOwnTime8.interactable = false;
        }
    }

	/**
	 * @brief Enable all toggle buttons
	 *
	 */

    private void EnableOwnTimes()
    {
        // Unlocks all eight whatever their state. Update uses this for a count of 0 or of 2 to 8;
        // for example, going from one selection to two frees the toggle that had been locked.
        tglOwnTime1.interactable = true;
        tglOwnTime2.interactable = true;
        tglOwnTime3.interactable = true;
        tglOwnTime4.interactable = true;
        tglOwnTime5.interactable = true;
        tglOwnTime6.interactable = true;
        tglOwnTime7.interactable = true;
        tglOwnTime8.interactable = true;
    }

    private void Start ()
    {

    }
 
    private void Update ()
    {
        int iCountSelected = CountSelectedOwnTimes();

        // Acting only on a change means a toggle locked at count one stays locked in later frames
        // until the count moves again.
        if(iCountSelected != iCountSelectedPrev)
        {
            if(1 == iCountSelected)
            {
                DisableSelectedOwnTimes();
            }
            else
            {
                EnableOwnTimes();
            }
        }
        iCountSelectedPrev = iCountSelected;
    }
}
