using UnityEngine;

/**
 * @brief Mark of an exercise button: normal, downloading or the download-all slot
 *
 */
public class downloadIconHandler : MonoBehaviour
{
	int iStatus = 0;	// 0 normal, 1 downloading, 2 download all

	public void SetStatusNormal()
	{
		iStatus = 0;
	}

	public void SetStatusDownloading()
	{
		iStatus = 1;
	}

	public void SetStatusDownloadAll()
	{
		iStatus = 2;
	}

	public bool QueryDownload()
	{
		return 1 == iStatus;
	}

	public bool QueryDownloadAllIcon()
	{
		return 2 == iStatus;
	}

	/**
	 * @brief The downloading mark stays while the downloads run
	 *
	 */
	public void HoverOff()
	{
		if (QueryDownload() && !globals.bDownloadAll)
		{
			SetStatusNormal();
		}
	}

	void Update()
	{
		HoverOff();
	}
}
