using UnityEngine;
using UnityEngine.UI;

public class validator : MonoBehaviour
{
	public Text txtTime = null;
	string sTimePrev = "";
	public InputField ifTextField;
	public settings objSettings;

	void SetState(bool bState)
	{
		if (bState)
		{
			ColorBlock cbNormal = ifTextField.colors;
			cbNormal.normalColor = new Color32(255, 255, 255, 255);
			cbNormal.highlightedColor = new Color32(255, 255, 255, 255);
			ifTextField.colors = cbNormal;
		}
		else
		{
			ColorBlock cbNormal = ifTextField.colors;
			cbNormal.normalColor = new Color32(248, 80, 80, 255);
			cbNormal.highlightedColor = new Color32(248, 80, 80, 255);
			ifTextField.colors = cbNormal;
		}
	}

	public bool TimeValidate(string sTime)
	{
		int iHours = 0;
		int iMin = 0;
		string[] sA;
		string sMin = "";

		sTime = sTime.Replace(":", ".");
		sA = sTime.Split('.');

		if (2 != sA.Length)
		{
			return false;
		}

		string sHours = sA[0];
		sMin = sA[1];

		if (!int.TryParse(sHours, out iHours))
		{
			return false;
		}
		if (!int.TryParse(sMin, out iMin))
		{
			return false;
		}
		if (2 != sMin.Length)
		{
			return false;
		}

		if (iHours < 0 || iHours > 23)
			return false;
		if (iMin < 0 || iMin > 59)
			return false;
		return true;
	}
	void Start()
	{
	}
	void Update()
	{
		//validate break time
		if (null != txtTime)
			if (sTimePrev != txtTime.text)
			{
				if (TimeValidate(txtTime.text))
				{
					SetState(true);
					objSettings.SettingsChange();
				}
				else
				{
					SetState(false);
				}
				sTimePrev = txtTime.text;
			}
	}
}
