using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using System.IO;
public class uploader : MonoBehaviour
{
	void Start()
	{
		StartCoroutine(Upload());
	}

	IEnumerator Upload()
	{

		int iLastUpload = 0;
		string sDbPath = Application.persistentDataPath + "/user2.db";
		string sReporting;

		yield return new WaitForSeconds(50);

		while (true)
		{
			// no reporting in standalone, in personal mode or with more than two departments
			if (!globals.bStandalone && !globals.bPersonalLicencing && globals.sDepartments.Length <= 2)
			{
				iLastUpload = PlayerPrefs.GetInt("ReportUpload");
				if (globals.GetEpoch() - (12 * 60 * 60) > iLastUpload)
				{
					sReporting = "http://" + PlayerPrefs.GetString("Reporting");

					sReporting = "https://reporting.example/reporting_YOUR_ENDPOINT_TOKEN";

					Debug.Log("reporting server:" + sReporting);
					if (sReporting.Length > 10)
					{
						List<IMultipartFormSection> formData = new List<IMultipartFormSection>();

						byte[] dbBytes = System.IO.File.ReadAllBytes(sDbPath);
						formData.Add(new MultipartFormFileSection("file", dbBytes, "user2.db", "application/x-binary"));

						UnityWebRequest www = UnityWebRequest.Post(sReporting, formData);
						www.timeout = 5;
						yield return www.SendWebRequest();

						if (www.isNetworkError || www.isHttpError)
						{
							Debug.Log(www.error);
						}
						else
						{
							Debug.Log("Form upload complete!:" + sReporting);
							PlayerPrefs.SetInt("ReportUpload", globals.GetEpoch());
						}
						www.Dispose();
					}
				}
			}

			yield return new WaitForSeconds(3600);
		}
	}
}
