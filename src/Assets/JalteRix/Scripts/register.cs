/*
 * Runs the activation screen. An address accepted by EmailCheck is sent by ConfirmEmail, and any
 * server reply moves the screen to pin entry, where CheckPinLen sends a 4- or 6-character pin. A
 * reply starting with "lic:" stores the licence code, resets the department settings and starts
 * UpdateLicenseTask, which reads the licence type, checks expiry and picks the next
 * globals.iProgramState. The coroutines report through iServerResponse and sServerResponseMessage,
 * and Update turns each change of these into instruction text. StateChange shows one input panel
 * at a time, while ConfirmLicense and SendSms handle a typed licence code and a phone number
 * separately.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.Networking;
#pragma warning disable CS0618 // 'WWW.EscapeURL(string, Encoding)' is obsolete: 'Use UnityWebRequest.EscapeURL or WWWForm instead'
#pragma warning disable CS0618 // 'UnityWebRequest.Send()' is obsolete in Unity 2020.2
#pragma warning disable CS0618 // 'UnityWebRequest.isNetworkError' is obsolete in Unity 2020.2
#pragma warning disable CS0618 // 'UnityWebRequest.isHttpError' is obsolete in Unity 2020.2

/**
 * @brief Registration screen
 *
 */
public class register : MonoBehaviour
{
	public UnityEngine.UI.Toggle tglEmailOk;
	public UnityEngine.UI.InputField inputEmail;
	public GameObject goInputEmail;
	public GameObject goButtonEmailConfirm;
	public UnityEngine.UI.InputField inputPin;
	public GameObject goInputPin;
	public UnityEngine.UI.Text txtInstructions;
	public GameObject goInputLicense;
	public UnityEngine.UI.InputField inputSettingsLic;
	public UnityEngine.UI.InputField inputLicCode;
	public UnityEngine.UI.InputField txtPhoneNumber;
	public UnityEngine.UI.Button btnEmailConfirm;
	public UnityEngine.UI.Button btnPinConfirm;
	public UnityEngine.UI.Text txtSettingsEmail;
	/// <summary>
	/// Request status shared with Update: 2 while a request is in flight, 3 after a connection
	/// error, 1 once a reply has arrived. Update reacts only when it differs from
	/// iServerResponsePrev.
	/// </summary>
	int iServerResponse = 0;
	int iServerResponsePrev = 0;
	/// <summary>
	/// Panel shown by StateChange: 0 email entry, 1 pin entry, 2 licence entry, 3 or any other
	/// value no panel.
	/// </summary>
	int iState = 0;
	string sServerResponseMessage = "";
	/// <summary>
	/// Starts at 999, so the first Update redraws the panel through StateChange(999) unless the
	/// language index is itself 999.
	/// </summary>
	int iSettingsLanguagePrev = 999;

    /**
    * @brief Back button pressed
    *
    */
	public void Back()
	{
		StateChange(0);
		inputEmail.text = "";
		inputPin.text = "";
		// Leaves the screen by restoring whichever program state globals recorded as the last one.
		globals.iProgramState = globals.iProgramStateLast;
	}

	private void SetInstructionText(int iMessage)
	{
		string sText ="";
		// Maps a message number to localized text through parser.Txt. Any unlisted number clears
		// the instruction text.
		switch(iMessage)
		{
		case 1:
			sText = parser.Txt("_AWAITING_RESPONSE_FROM_SERVER");
			break;
		case 2:
			sText = parser.Txt("_FAILED_TO_CONNECT_TO_SERVER_CHECK_YOUR_NETWORK_CONNECTION_AND_TRY_AGAIN_LATER");
			break;
		case 3:
			sText = parser.Txt("_CORRECT_ACTIVATION_CODE");
			break;
		case 4:
			sText = parser.Txt("_INCORRECT_ACTIVATION_CODE");
			break;
		case 5:
			sText = parser.Txt("_ENTER_THE_PERSONAL_ACTIVATION_CODE_SENT_TO_YOU_VIA_EMAIL");
			break;
		case 6:
			sText = parser.Txt("_THE_EMAIL_ADDRESS_HAS_NOT_BEEN_LINKED_TO_THE_LICENCE");
			break;
		case 7: 
			sText = parser.Txt("_CHECK_THE_EMAIL_ADDRESS");
			break;
		case 8: 
			sText = parser.Txt("_ENTER_YOUR_EMAIL_ADDRESS_TO_ACTIVATE_PROGRAM");
			break;
		case 9:
			sText =parser.Txt("_THE_PROGRAM_HAS_ALREADY_BEEN_ACTIVATED_IN_FIVE_DEVICES_THE_NUMBER_OF_INSTALLATIONS_HAS_BEEN_EXCEEDED_INFORMATION_INFO_BREAKPRO_FI");
			break;
		case 10:
			sText = parser.Txt("_THE_PROGRAM_LICENSE_HAS_EXPIRED_ENTER_A_NEW_ACTIVATION_KEY");
			break;
		case 11:
			sText = parser.Txt("_INVALID_LICENCEKEY");
			break;
		case 12:
			sText = parser.Txt("_THE_PROGRAM_LICENCE_HAS_EXPIRED_ENTER_A_NEW_ACTIVATION_KEY");
			break;
		default:
			sText="";
			break;
		}

		txtInstructions.text = sText;
	}

    /**
    * @brief Email confirm button pressed, indirectly starts ConfirmEmailTask
    *
    */

	public void ConfirmEmail()
	{
		btnEmailConfirm.interactable = false;
		// The button stays disabled until ConfirmEmailTask ends, whether that is after a reply or
		// after all its attempts.
		StartCoroutine(ConfirmEmailTask(inputEmail.text.Trim()));
	}

    /**
    * @brief License confirm button pressed
    *
    */
	public void ConfirmLicense()
	{
		Debug.Log("ConfirmLicense");
		// A default DateTime from globals.LicenceValidate is treated as an invalid key. Any other
		// value is an expiry moment, compared with DateTime.Now below.
		DateTime dtLicence = globals.LicenceValidate(inputLicCode.text);

		if(dtLicence == new DateTime())
		{
			SetInstructionText(11); // Invalid licencekey
			return;
		}

		if(DateTime.Now > dtLicence)
		{
			SetInstructionText(12);
			return;
		}

		// Only a valid, unexpired code reaches here. It is copied to the settings field and
		// globals, flagged for saving, and the program moves to state 4.
		inputSettingsLic.text = inputLicCode.text;
		globals.sSettingsLicCode = inputLicCode.text;
		globals.bSettingsNeedSave = true;
		globals.iProgramState = 4;
	}

    /**
    * @brief Send SMS button pressed
    *
    */

	public void SendSms()
	{
		StartCoroutine(ConfirmSendPinSmsTask(inputEmail.text.Trim(), txtPhoneNumber.text.Trim()));
	}

	private IEnumerator ConfirmSendPinSmsTask(string sEmail, string sGsm)
	{
		int iRetrycount = 10;
		string sSign = "";
		// The signature is the lowercased globals.Md5Sum of the email, the phone number and a
		// fixed string joined together, and it becomes the last path segment of the URL.
		sSign = globals.Md5Sum(sEmail + sGsm + "SMS_SIGN_SALT_PLACEHOLDER").ToLower();
		string sUrl ="https://admin4.example/send_sms/"+WWW.EscapeURL(sEmail)+"/"+WWW.EscapeURL(sGsm)+"/"+sSign;            
		Debug.Log(sUrl);

		// The post-decrement test allows 10 attempts, logging counts 9 down to 0. Any result other
		// than a connection error, including an HTTP error, ends the loop by setting the counter
		// to 0; the body is only logged.
		while(iRetrycount-- > 0)
		{
			UnityWebRequest www = UnityWebRequest.Get(sUrl);
			www.timeout = 8;
			Debug.Log("Retrycount:"+iRetrycount.ToString());
			yield return www.SendWebRequest();
			if ((www.result == UnityWebRequest.Result.ConnectionError))
			{
				Debug.Log(www.error);
			}
			else
			{
				Debug.Log(www.downloadHandler.text);
				iRetrycount = 0;			
			}
		}
	}

	private IEnumerator ConfirmEmailTask(string sEmail)
	{
		int iRetrycount = 10;
		// sOs is appended right after the version value; being empty, it adds nothing to the URL.
		string sOs = "";
		// Set once before the loop so Update shows the waiting text. After a connection error it
		// stays 3 through later attempts, since it is not reset to 2.
		iServerResponse = 2;

		while(iRetrycount-- > 0)
		{
			string sUrl = "https://admin.example/public/register_email.php?email="+WWW.EscapeURL(sEmail)+"&language="+globals.iSettingsLanguage.ToString()+"&version=3.2"+sOs+"&v2=360";		
			Debug.Log(sUrl);
            UnityWebRequest www = UnityWebRequest.Get(sUrl);
			www.timeout = 8;

			Debug.Log("Retrycount:"+iRetrycount.ToString());
			yield return www.SendWebRequest();
			// Only a connection error counts as failure here. An HTTP error status counts as a
			// reply, and its body becomes sServerResponseMessage.
			if ((www.result == UnityWebRequest.Result.ConnectionError))
			{	
                Debug.Log(www.error);
				iServerResponse = 3;
                www.Dispose();
			}
			else
			{
                Debug.Log(www.downloadHandler.text);
                sServerResponseMessage = www.downloadHandler.text;
				iServerResponse = 1;
				// Switches to the pin panel at once. On the next frame Update sees the status
				// change and may replace the pin prompt with text matched to the reply.
				StateChange(1);
				iRetrycount = 0;			
			}
	
		}

		// Re-enabled both after a reply and after the tenth failed attempt.
		btnEmailConfirm.interactable = true;
	}


    /**
    * @brief When pin length is 4 or 6 then disable pin confirm button and send the pin
    *
    */

	public void CheckPinLen()
	{
		// A pin is sent as soon as the raw input reaches 4 or 6 characters. Any other length only
		// repeats the pin prompt.
		if(4 == inputPin.text.Length || 6 == inputPin.text.Length)
		{
			btnPinConfirm.interactable = false;
			StartCoroutine(ConfirmPinTask(inputEmail.text.Trim(), inputPin.text.Trim()));
		}
		else
		{
			SetInstructionText(5);	
		}
	}
	
	private IEnumerator ConfirmPinTask(string sEmail, string sPin)
	{
		int iRetrycount = 10;

		iServerResponse = 2;
		sPin = sPin.Trim();
		string sUrl = "https://admin.example/public/register_email.php?email="+WWW.EscapeURL(sEmail)+"&pin="+WWW.EscapeURL(sPin)+"&language="+globals.iSettingsLanguage.ToString();

		while(iRetrycount-- > 0)
		{
			UnityWebRequest www = UnityWebRequest.Get(sUrl);
			www.timeout = 8;
			Debug.Log("Retrycount:"+iRetrycount.ToString());
			yield return www.SendWebRequest();
			if ((www.result == UnityWebRequest.Result.ConnectionError))
			{	
                Debug.Log(www.error);
				iServerResponse = 3;				
			}
			else
			{
				string sResponse = "";
				iRetrycount = 0;
				iServerResponse = 1;
				sResponse = www.downloadHandler.text;
				// Reading the prefix and the 30-character code expects a reply of at least 34
				// characters: "lic:" followed by the code.
				if ("lic:" == sResponse.Substring(0,4))
				{
					// This exact message makes Update show the correct-code text.
					sServerResponseMessage = "status:pinok";
					globals.sSettingsLicCode = sResponse.Substring(4,30);
					inputSettingsLic.text = globals.sSettingsLicCode;
					// Departments and DepartmentsPrev get different values ("---" and "-"). For a
					// company licence this makes UpdateLicenseTask's comparison see a changed list
					// and send the program to state 10.
					PlayerPrefs.SetString("Department","---");
					PlayerPrefs.SetString("Departments","---");
					PlayerPrefs.SetString("DepartmentsPrev","-");

					globals.sDepartments="---";
					globals.sDepartment = "";

					PlayerPrefs.SetString("email", sEmail);
					PlayerPrefs.Save();
					
					// UpdateLicenseTask runs as its own coroutine. The retry loop here ends right
					// after, because the counter is already 0.
					StartCoroutine(UpdateLicenseTask(globals.sSettingsLicCode));
					txtSettingsEmail.text = sEmail;
					inputEmail.text = "";
					inputPin.text = "";
					globals.bSettingsNeedLoad = true;
					globals.bSettingsNeedSave = true;
				}
				else
				{
					sServerResponseMessage = www.downloadHandler.text;
				}
			}

		}
		// Re-enabled after a reply or after all 10 attempts have failed.
		btnPinConfirm.interactable = true;
	
	}

	public void StateChange(int iStateNew)
	{
		// 999 keeps the current iState and only redraws its panel and text, which Update uses
		// after a language change.
		if(999 != iStateNew)
		{
			iState = iStateNew;
		}
			
		// All panels are hidden first, so at most one is visible afterwards; states 3 and above
		// show none.
		goInputEmail.SetActive(false);
		goButtonEmailConfirm.SetActive(false);
		goInputPin.SetActive(false);
    	goInputLicense.SetActive(false);

		switch(iState)
		{
		case 0:
			goInputEmail.SetActive(true);
			// The email confirm button stays hidden until EmailCheck accepts the address.
			goButtonEmailConfirm.SetActive(false);
			SetInstructionText(8);
			break;

		case 1:
			goInputPin.SetActive(true);
			SetInstructionText(5);
			break;

		case 2:
			goInputLicense.SetActive(true);
			SetInstructionText(10);
			break;
		case 3: // SMS
break;
		default:
break;

		}
	}

	private void Start ()
	{

	}

    /**
    * @brief Email entering activates ok toggle and shows email confirm button
    *
    */

	public void EmailCheck()
	{
		// globals.IsEmail decides, and the toggle and the confirm button both follow its result on
		// every check.
		if(globals.IsEmail(inputEmail.text.Trim()))
		{
			tglEmailOk.isOn = true;
			goButtonEmailConfirm.SetActive(true);
		}
		else
		{
			tglEmailOk.isOn = false;
			goButtonEmailConfirm.SetActive(false);
		}
	}

	public IEnumerator UpdateLicenseTask(string sLic)
	{
		iServerResponse = 2;
		// A single attempt with a 5-second timeout, unlike the retry loops in the other tasks.
		string sUrl = "https://admin.example/public/register_lic.php?action=refresh&lic="+WWW.EscapeURL(sLic)+"&apiversion=341";
        UnityWebRequest www = UnityWebRequest.Get(sUrl);
		www.timeout = 5; // times out in 5 seconds.
		yield return www.Send();
		// Here HTTP errors fail too. Both kinds of failure show message 1, the awaiting-response
		// text, rather than the connection-failure text.
		if (www.isNetworkError || www.isHttpError)
		{	
            Debug.Log(www.error);
			SetInstructionText(1);
		}
		else
		{
			string sResponse = "";
			sResponse = www.downloadHandler.text;
			// The reply is read at fixed offsets: a 4-character prefix, a 30-character code at
			// 4–33, and a 12-character field at 35–46 compared with "type=company". Character 34
			// is not read, and the reply must be at least 47 characters long.
			if ("lic:" == sResponse.Substring(0,4))
			{
				globals.sSettingsLicCode = sResponse.Substring(4,30);
				if ("type=company" == sResponse.Substring(35,12))
				{
				    PlayerPrefs.SetString("lictype", "company");
					Debug.Log("lictype: company");
					globals.bPersonalLicencing = false;
				}
				else
				{
					// Any type field other than "type=company" is treated as personal.
					PlayerPrefs.SetString("lictype", "personal");
				 	Debug.Log("lictype: personal");
				 	globals.bPersonalLicencing = true;
				}

				DateTime dtLicence = globals.LicenceValidate(globals.sSettingsLicCode);
				// A default DateTime result changes neither the program state nor the text.
				if(new DateTime() != dtLicence)
				{
					if(DateTime.Now > dtLicence)
					{
						Debug.Log("Expired license");
						globals.bLicOk = false;
						// An expired personal licence goes back to email/pin entry (state 8). An
						// expired company licence only shows the expired message.
						if(globals.bPersonalLicencing)
						{
							globals.iProgramState = 8; // email / pin
						}
						else
						{						
							SetInstructionText(12); // expired license
						}
					}
					else
					{
						globals.bLicOk = true;
						
						// The department list comparison applies only to company licences, and it
						// takes priority over the first-time check.
						if(!globals.bPersonalLicencing && (PlayerPrefs.GetString("DepartmentsPrev","-") != PlayerPrefs.GetString("Departments", "-"))) // the departments list has changed
						{
							globals.bInitDepartments = false; // re-initiate departments downloading and check
							globals.iProgramState = 10; // check department list status
						}
						else if(1 == globals.iFirstTime)
						{
							// On a first run (iFirstTime 1) personal licences go to state 8 and
							// company licences to state 2. Later runs go to state 4.
							if(globals.bPersonalLicencing)
							{
								globals.iProgramState = 8; // email / pin
							}
							else
							{
								globals.iProgramState = 2; // license confirmed, go to learnset selection
							}
						}
						else
						{
							globals.iProgramState = 4; // dept.selection
						}
					}
				}

			}
			else
			{
				Debug.Log("Error unknown lic");
			}
		}
	}

	
	/**
	 * @brief Update instructions text when language changes
	 *
	 */
	void Update ()
	{
		// Each status transition is handled once. Every task sets 2 before sending, so consecutive
		// replies still count as changes.
		if(iServerResponsePrev != iServerResponse)
		{
			if(2 == iServerResponse)
			{
				SetInstructionText(1); // wait for response
			}
			if(3 == iServerResponse)
			{
				SetInstructionText(2); // failed to connect
			}
			if(1 == iServerResponse)
			{
				// Messages must match exactly. "status:5" also sets iState to 2 without redrawing,
				// so the licence panel only appears at the next StateChange(999). An unmatched
				// reply is shown raw after "Error:".
				if("status:pinok" == sServerResponseMessage)
				{
					SetInstructionText(3);
				}
				else if ("status:4" == sServerResponseMessage)
				{
					SetInstructionText(4); // incorrect pin
				}
				else if ("status:5" == sServerResponseMessage)
				{
					SetInstructionText(5); // pin has been sent to your email
					iState = 2;				
				}
				else if ("status:3" == sServerResponseMessage)
				{
					SetInstructionText(6); // email not in db
				}
				else if ("status:7" == sServerResponseMessage)
				{
					SetInstructionText(9); // too many license activations
				}
				else
				{
					txtInstructions.text = "Error:"+sServerResponseMessage;
				}

			}

			iServerResponsePrev = iServerResponse;
		}

		// On a language change the current panel's text is redrawn in the new language.
		if(iSettingsLanguagePrev != globals.iSettingsLanguage)
		{
			iSettingsLanguagePrev = globals.iSettingsLanguage;
			StateChange(999);
		}
	}
}
