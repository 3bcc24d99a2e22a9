using UnityEngine;

/**
 * @brief 3D model rotation
 *
 */
public class rotator : MonoBehaviour
{
    public float speed;

    public bool ForwardX = false;
    public bool ForwardY = false;
    public bool ForwardZ = false;
    public bool ReverseX = false;
    public bool ReverseY = false;
    public bool ReverseZ = false;

    public UnityEngine.UI.Slider slider;
    public UnityEngine.UI.Slider sliderDesktop;



	/**
	 * @brief 3D model rotation gets value from slider
	 *
	 */
    private void Update()
    {
        // The Y angle in degrees comes straight from the desktop slider each frame; X and Z stay
        // at 0.
        transform.eulerAngles = new Vector3(0, sliderDesktop.value, 0);

    }
}
