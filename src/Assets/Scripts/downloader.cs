using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

/**
 * @brief Downloads an exercise video into the data folder
 *
 */
public class downloader : MonoBehaviour
{
	public void doDownload(string sVideo, bool bOverwrite)
	{
		globals.iDownloadStatus = 0;	// 0 running, 1 done, 2 failed
		globals.iDownloadProgress = 0;
		StartCoroutine(DownloadTask(sVideo, bOverwrite));
	}

	IEnumerator DownloadTask(string sVideo, bool bOverwrite)
	{
		string sFile = globals.sDataPath + "/" + sVideo + ".mp4";
		if (!bOverwrite && File.Exists(sFile))
		{
			globals.iDownloadProgress = 100;
			globals.iDownloadStatus = 1;
			yield break;
		}
		string sUrl = "https://videos.example/" + globals.iSettingsLanguage.ToString() + "/" + (globals.bQualityH264 ? "h264" : "h265") + "/" + globals.iQuality.ToString() + "/" + (globals.bMusic ? "music" : "nomusic") + "/" + sVideo + ".mp4";
		Debug.Log(sUrl);
		UnityWebRequest www = UnityWebRequest.Get(sUrl);
		yield return www.SendWebRequest();
		if (www.result != UnityWebRequest.Result.Success)
		{
			Debug.Log(www.error);
			globals.iDownloadStatus = 2;
		}
		else
		{
			try
			{
				File.WriteAllBytes(sFile, www.downloadHandler.data);
				globals.iDownloadProgress = 100;
				globals.iDownloadStatus = 1;
			}
			catch (System.Exception e)
			{
				Debug.Log(e.Message);
				globals.iDownloadStatus = 2;
			}
		}
		www.Dispose();
	}
}
