/*
 * Checks 30-character licence keys from two input fields. Characters 0–19 form a control part,
 * 20–24 a day count and 25–29 a check value. The check value must equal the first five characters
 * of Md5Sum over the control part, the day count and a fixed suffix. On a match, the expiry is the
 * day count in days from the Unix epoch; otherwise it is a default DateTime.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;
using System.Security.Cryptography;
using System.Text;

public class license : MonoBehaviour
{
	public TMP_InputField txtLicKey;
	public Toggle tglTermsAccept;
	public TMP_InputField txtLicKeySettings;
	public Text txtLicValid;

	public string Md5Sum(string strToEncrypt)
	{
		return globals.Md5Sum(strToEncrypt);
	}


	public void Validate()
	{
		string sControl = "";
		string sPassword = "";
		string sEncrypted = "";
		string sDayOffset = "";

		// Example: a day count of "20000" gives 20000 × 86400 = 1,728,000,000 seconds from the
		// epoch. A key of any other length, or with a wrong check value, leaves the expiry at the
		// default DateTime.
		if (30 == txtLicKey.text.Length)
		{
			sControl = txtLicKey.text.Substring(0,20);
			sPassword = txtLicKey.text.Substring(20,5);
			sEncrypted = txtLicKey.text.Substring(25,5);
			sDayOffset = Md5Sum(sControl + sPassword + "LICENSE_SALT_PLACEHOLDER").Substring(0, 5);
			if (sEncrypted == sDayOffset)
			{			
				globals.dtLicenceValid = globals.FromUnixTime(Convert.ToInt64(sPassword) * 86400);
				// Shown as day.month.year without zero padding. The key is stored and settings are
				// flagged for reload.
				string sLicx = globals.dtLicenceValid.Day.ToString()+"."+globals.dtLicenceValid.Month.ToString()+"."+globals.dtLicenceValid.Year.ToString();			
				txtLicValid.text = parser.Txt("_LICENSE_VALID_UNTIL") + sLicx;
				globals.sSettingsLicCode = txtLicKey.text;
				globals.bSettingsNeedLoad = true;
			}
			else
			{
				globals.dtLicenceValid =  new DateTime();
			}
		}	
		else
		{
			globals.dtLicenceValid =  new DateTime();
		}
	}


	/// <summary>
	/// Same check as Validate, but on the settings field, and it only sets globals.dtLicenceValid.
	/// </summary>
	public void ValidateSettings()
	{
		string sControl = "";
		string sPassword = "";
		string sEncrypted = "";
		string sDayOffset = "";

		if (30 == txtLicKeySettings.text.Length)
		{
			sControl = txtLicKeySettings.text.Substring(0,20);
			sPassword = txtLicKeySettings.text.Substring(20,5);
			sEncrypted = txtLicKeySettings.text.Substring(25,5);
			sDayOffset = Md5Sum(sControl + sPassword + "LICENSE_SALT_PLACEHOLDER").Substring(0, 5);
			if (sEncrypted == sDayOffset)
			{			
				globals.dtLicenceValid = globals.FromUnixTime(Convert.ToInt64(sPassword) * 86400);
			}
			else
			{
				globals.dtLicenceValid =  new DateTime();
			}
		}	
		else
		{
			globals.dtLicenceValid =  new DateTime();
		}
	}


	void Start()
	{
	}


	void Update()
	{
	}
}
