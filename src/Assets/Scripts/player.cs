using UnityEngine;
using UnityEngine.Video;

/**
 * @brief Exercise player: prepares and plays the selected video while the player screen is open
 *
 */
public class player : MonoBehaviour
{
	public VideoPlayer vpExercise;

	void OnEnable()
	{
		vpExercise.url = globals.sDataPath + "/" + globals.iSelectedVideo.ToString() + ".mp4";
		vpExercise.Prepare();
	}

	void Update()
	{
		if (!globals.bVideoPrepared && vpExercise.isPrepared)
		{
			globals.bVideoPrepared = true;
			vpExercise.Play();
		}
	}

	void OnDisable()
	{
		vpExercise.Stop();
		globals.bVideoPrepared = false;
	}
}
