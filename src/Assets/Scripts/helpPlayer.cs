using UnityEngine;
using UnityEngine.Video;

/**
 * @brief Video player of the help screen
 *
 */
public class helpPlayer : MonoBehaviour
{
	public VideoPlayer vpHelp;

	public void SetPlayerState(int iState)
	{
		if (0 == iState)
		{
			vpHelp.Stop();	// 0 stopped
		}
		else
		{
			vpHelp.Play();
		}
	}
}
