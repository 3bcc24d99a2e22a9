using UnityEngine;

/**
 * @brief When screensaver scene is loaded and screensaver settings are on then this script is run.
 *
 */
public class screensaver : MonoBehaviour
{
    /// <summary>
    /// Both callbacks are empty, so this component does nothing per frame.
    /// </summary>
    private void Start ()
    {
    }

    private void Update ()
    {
    }
}
