using System.Collections;
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.UI;

public class upgrade : MonoBehaviour
{
	public GameObject goUpdateIcon;
	public Text txtUpgradeLabel;
	private string sUrlTarget = "";
	int iPrevLanguage;
	IEnumerator doVersionCheck()
	{
		string sResponse = "";
		string sV;
		string[] sA;
		string sUrl = "";
		yield return new WaitForSeconds(30);
		if (globals.bStandalone)
		{
			yield break;
		}
		sA = Application.version.Split('.');
		sV = sA[0] + sA[1];
		sUrl = "https://updates.example/latest/" + sV + ".txt";
		Debug.Log(sUrl);
		UnityWebRequest www = UnityWebRequest.Get(sUrl);
		www.timeout = 5;
		yield return www.Send();

		if (www.isNetworkError || www.isHttpError)
		{
			Debug.Log(www.error);
		}
		else
		{
			sResponse = www.downloadHandler.text;
			Debug.Log(sResponse);
			if ("upgrade" == sResponse)
			{
				goUpdateIcon.SetActive(true);
				sUrlTarget = parser.Txt("_URL_DOWNLOAD");
			}
		}
		www.Dispose();

	}

	public void updateClick()
	{
		if ("" != sUrlTarget)
		{
			Application.OpenURL("https://" + parser.Txt("_URL_DOWNLOAD"));
		}
	}

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
		if (iPrevLanguage == globals.iSettingsLanguage)
		{
			return;
		}
		iPrevLanguage = globals.iSettingsLanguage;

		txtUpgradeLabel.text = parser.Txt("_UPGRADE_AVAILABLE");
		StartCoroutine(doVersionCheck());
	}
}
