/*
 * Drives the app's screens as a state machine keyed on globals.iProgramState. Each frame, Update
 * first waits until init and settings are ready. It then runs a one-time licensing pass that picks
 * the starting state. Next it shows the player menu bar that suits the screen and orientation.
 * When the state has changed, it hides the previous state's panel and shows the new one. Other
 * code switches screens by writing globals.iProgramState, either through select or Debugmode or
 * directly, and the change takes effect on the next Update.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using SimpleSQL;

public class MenuHandler : MonoBehaviour
{
	public GameObject MenuMain;
	public GameObject MenuPlayer;
	public GameObject MenuPlayerBig;
	public GameObject MenuPlayerP;

	public GameObject lrPrograms;
	public GameObject lrTiming;
	public GameObject lrStatistics;
	public GameObject lrSettings;
	public GameObject lrHelp;
	public GameObject lrPlayer;
	public GameObject lrLanguage;
	public GameObject lrTerms;
	public GameObject lrRegister;
	public GameObject lrBuy;
	public GameObject lrDepartment;
	public GameObject goExiting;
	public GameObject goAccountDeleted;

	public Toggle tglPrograms;
	public Toggle tglTiming;
	public Toggle tglStatistics;
	public Toggle tglSettings;
	public Toggle tglHelp;
	public GameObject goTermsRegister;
	public GameObject goTermsExpired;
	
	public helpPlayer hlpPlayer;
	public terms Terms;
	public settings Settings;
	public register Register;
	bool bMenuPlayerVisible = false;
	string sPkgLic = "";
	private bool bLocalInit = true;

	public iap Iap;


	/// <summary>
	/// Because no leave case matches 999, the first state change hides nothing and only runs the
	/// enter switch.
	/// </summary>
	private int iPrevState = 999;	// initialize impossible value for initialization

	/// <summary>
	/// Only records the requested tab; Update swaps the panels on its next run.
	/// </summary>
	public void select(int iTab)
	{
		globals.iProgramState = iTab;
	}
	
	
	/// <summary>
	/// Copies the help toggle into globals.bHelp.
	/// </summary>
	public void HelpSelect(){
		globals.bHelp = tglHelp.isOn;
	}
	
	
	/// <summary>
	/// Every enter case except 12 calls this, so the help toggle is always cleared when switching
	/// screens.
	/// </summary>
	public void HelpDeSelect()
	{
		tglHelp.isOn = false;
		globals.bHelp = false;
	}


	/// <summary>
	/// Always yields state 4, the timing panel, which Update enters for a licensed, non-first-time
	/// run that needs no department choice.
	/// </summary>
	int GetCmdMode()
	{
		return 4;
	}


	/// <summary>
	/// The loop rereads globals.currCountdownValue every second, so any code that raises it delays
	/// the quit. With the default 600 and no changes, the app quits after about ten minutes.
	/// </summary>
	public IEnumerator StartExitCounter(float countdownValue = 600)
	{
		globals.currCountdownValue = countdownValue;
		while (globals.currCountdownValue > 0)
		{
			yield return new WaitForSeconds(1.0f);
			globals.currCountdownValue--;
		}
		Application.Quit();
	}

	/// <summary>
	/// Waits three seconds, then sets the state; the panel switch happens on the Update after that.
	/// </summary>
	public IEnumerator Debugmode(int iMode)
	{
		yield return new WaitForSeconds(3.0f);
		globals.iProgramState = iMode;
	}

	/// <summary>
	/// Sets state 11, the exiting panel.
	/// </summary>
	void OnApplicationQuit()
	{
		globals.iProgramState = 11;
	}

	/// <summary>
	/// Hides the menu bars and panels at startup. lrPrograms and lrStatistics are hidden later, in
	/// Update's first licensing pass.
	/// </summary>
	void Start()
	{
		globals.SetDataPath();

		MenuMain.SetActive(false);			// hide both menu bars
		MenuPlayer.SetActive(false);		// hide both menu bars
		MenuPlayerBig.SetActive(false);		// hide both menu bars
		MenuPlayerP.SetActive(false);		// hide both menu bars
		lrTiming.SetActive(false);			// hide all other screens
		lrSettings.SetActive(false);		// hide all other screens
		lrHelp.SetActive(false);			// hide all other screens
		lrPlayer.SetActive(false);			// hide all other screens
		lrTerms.SetActive(false);			// hide all other screens
		lrRegister.SetActive(false);		// hide all other screens
		lrLanguage.SetActive(false);		// hide all other screens
		lrBuy.SetActive(false);				// hide all other screens
		lrDepartment.SetActive(false);		// hide all other screens
	}


	private void Update()
	{
		if (false == globals.bInitReady)
		{
			return;
		}
		if(false == globals.bSettingsLoaded)
		{
			return;
		}

		// A stored deletion flag overrides everything on every frame; the panel is shown here
		// because the return skips the enter switch.
		if (1 == PlayerPrefs.GetInt("AccountDeleted", 0))
		{
			globals.iProgramState = 12;
			goAccountDeleted.SetActive (true);
			return;
		}

		// Runs once, then clears bLocalInit at the end.
		if (true == bLocalInit)
		{
			lrStatistics.SetActive(false); // this is momentarily
			lrPrograms.SetActive (false);

			// On first run, resets the stored licence, department and reporting preferences to
			// defaults.
			if (1 == globals.iFirstTime)
			{
				PlayerPrefs.SetString("lictype", "");
				PlayerPrefs.SetString("Reporting", "");
				PlayerPrefs.SetInt("ReportingCheck", 0);
				PlayerPrefs.SetString("Departments", "---");
				PlayerPrefs.SetString("DepartmentsPrev", "-");
				PlayerPrefs.SetString("Department", "-");
				PlayerPrefs.SetString("email", "");
				PlayerPrefs.SetInt("RandomPos", 0);
				PlayerPrefs.SetInt("PositivePos", 0);
				PlayerPrefs.Save();
			}
			// A non-empty package licence marks a standalone install: no activation email and no
			// personal licensing. Without it, the settings licence field is disabled.
			sPkgLic = Terms.GetPkgLic();
			if ("" != sPkgLic)
			{
				globals.bActivationEmail = false;
				globals.bStandalone = true;
				globals.bPersonalLicencing = false;
			}
			else
			{
				Settings.LicFieldDisable();
			}

			// dt1 is the expiry of the stored licence code.
			System.DateTime dt1 = globals.LicenceValidate(globals.sSettingsLicCode);

			// With no stored licence type, standalone installs become "company". Otherwise a
			// stored code is passed to Terms.UpdateLicense, except on first run.
			if ("" == PlayerPrefs.GetString("lictype"))
			{
				if (true == globals.bStandalone)
				{
					PlayerPrefs.SetString("lictype", "company");
					PlayerPrefs.Save();
				}
				else
				{
					if ((""!= globals.sSettingsLicCode) && (1 != globals.iFirstTime))
					{
						Terms.UpdateLicense(globals.sSettingsLicCode);
					}
				}
			}
			else if ("company" == PlayerPrefs.GetString("lictype"))
			{
				globals.bPersonalLicencing = false;
			}

			// Keeps whichever of the stored and package licences expires later. If the package one
			// is later, it replaces the stored code and settings are flagged for save and load.
			if ((true == globals.bStandalone))
			{
				System.DateTime dt2 = globals.LicenceValidate(sPkgLic);
				if (dt2 > dt1)
				{
					globals.sSettingsLicCode = sPkgLic;
					globals.bSettingsNeedSave = true;
					globals.bSettingsNeedLoad = true;
					dt1 = dt2;
				}
			}

			if(true == globals.bPersonalLicencing)
			{
				Iap.Initialize();
			}

			// bLicOk is only ever set true here.
			if (DateTime.Now < dt1)
			{
				globals.bLicOk = true;
			}

			if (1 == globals.iFirstTime)
			{
				globals.iProgramState = 0;
			}
			else if (true == globals.bLicOk)
			{
				// "---" and "-" mean there is no department list. With a real list, state 10
				// (department choice) is entered when the list differs from the previous one or no
				// department is selected.
				string sDepartment = PlayerPrefs.GetString("Departments", "---");
				if ("" == sDepartment)
				{
					sDepartment = "-";
					PlayerPrefs.SetString("Departments", sDepartment);
					PlayerPrefs.Save();
				}
				if (("---" != sDepartment) && ("-" != sDepartment))
				{
					if (PlayerPrefs.GetString("DepartmentsPrev", "-") != PlayerPrefs.GetString("Departments", "-"))
					{
						globals.bInitDepartments = false;
						globals.iProgramState = 10;
					}
					if ((globals.sDepartment == "") || (globals.sDepartment == "-"))
					{
						globals.bInitDepartments = false;
						globals.iProgramState = 10;
					}
				}
				if (10 != globals.iProgramState)
				{
					globals.iProgramState = GetCmdMode();
				}
			}
			else 
			{
				// An unlicensed standalone install goes to registration with register sub-state 2.
				// Otherwise only the licence update runs and the state stays unchanged.
				if (true == globals.bStandalone)
				{
					Register.StateChange(2);
					globals.iProgramState = 1;
				}
				else
				{
					if ("" != globals.sSettingsLicCode)
					{
						Terms.UpdateLicense(globals.sSettingsLicCode);
					}
				}
			}
			bLocalInit = false;
		}

		// On small screens, only portrait and landscape-left change which bar is shown; other
		// orientations keep the last choice.
		if (bMenuPlayerVisible)
		{
			if (globals.bGuiSmallScreen)
			{	// it is a very small screen or a tablet
				if (DeviceOrientation.Portrait == globals.Orientation)
				{
					MenuPlayerP.SetActive(true);
					MenuPlayerBig.SetActive(false);
				}
				if (DeviceOrientation.LandscapeLeft == globals.Orientation)
				{
					MenuPlayerP.SetActive(false);
					MenuPlayerBig.SetActive(true);
				}
			}
			else
			{
				MenuPlayer.SetActive(true);
			}
		}
		else
		{
			MenuPlayer.SetActive(false);
			MenuPlayerBig.SetActive(false);
			MenuPlayerP.SetActive(false);
		}

		// Panels are only swapped when the state differs from the one stored at the end of the
		// last swap.
		if (globals.iProgramState == iPrevState)
		{
			return;
		}

		globals.ExitTimerReset();	// reset workaround for stuck apps/programs

		// Hides the panel of the state being left. Leaving 4 resets iNotifyCount; leaving 7 clears
		// bMenuPlayerVisible, so the player bars are hidden on the next frame.
		switch (iPrevState)
		{	// leaving
		case 0:
			lrLanguage.SetActive(false);
			break;
		case 1:
			lrRegister.SetActive(false);
			break;
		case 2:
			lrSettings.SetActive(false);
			break;
		case 3:
			lrPrograms.SetActive(false);
			break;
		case 4:
			lrTiming.SetActive(false);
			globals.iNotifyCount = 0;
			break;
		case 5:
			lrStatistics.SetActive(false);
			break;
		case 6:
			lrHelp.SetActive(false);
			break;
		case 7:
			lrPlayer.SetActive(false);
			bMenuPlayerVisible = false;
			break;
		case 8:
			lrTerms.SetActive(false);
			break;
		case 9:
			lrBuy.SetActive(false);
			break;
		case 10:
			lrDepartment.SetActive(false);
			break;
		case 11:
			goExiting.SetActive(false);
			break;
		default:
			break;
		}

		// Shows the new state's panel and sets its tab toggle, so the tab bar matches even when
		// the state was set from code.
		switch (globals.iProgramState)
		{	// entering
		case 0:
			HelpDeSelect();
			lrLanguage.SetActive(true);
			break;
		case 1:
			HelpDeSelect();
			MenuMain.SetActive(false);
			// Register sub-state 0 is used when activation by email is on; otherwise sub-state 2.
			if (true == globals.bActivationEmail)
			{
				Register.StateChange(0);
			}
			else
			{
				Register.StateChange(2);
			}
			lrRegister.SetActive(true);
			break;
		case 2:
			HelpDeSelect();
			MenuMain.SetActive(true);
			lrSettings.SetActive(true);
			tglSettings.isOn = true;
			// Only the settings state records itself as iProgramStateLast.
			globals.iProgramStateLast = globals.iProgramState;
			break;
		case 3:
			HelpDeSelect();
			MenuMain.SetActive(true);
			lrPrograms.SetActive(true);
			tglPrograms.isOn = true;
			break;
		case 4:
			HelpDeSelect();
			MenuMain.SetActive(true);
			lrTiming.SetActive(true);
			tglTiming.isOn = true;
			// iRandomize grows by one on every entry to the timing panel.
			globals.iRandomize++;
			break;
		case 5:
			HelpDeSelect();
			MenuMain.SetActive(true);
			lrStatistics.SetActive(true);
			tglStatistics.isOn = true;
			globals.bFirstQueryDone = false;
			break;
		case 6:
			HelpDeSelect();
			MenuMain.SetActive(true);
			lrHelp.SetActive(true);
			// The help player is reset to state 0 each time help opens.
			hlpPlayer.SetPlayerState(0);
			tglHelp.isOn = true;
			break;
		case 7:
			HelpDeSelect();
			MenuMain.SetActive(false);
			bMenuPlayerVisible = true;
			lrPlayer.SetActive(true);
			break;
		case 8:
			HelpDeSelect();
			lrTerms.SetActive(true);
			break;
		case 9:
			HelpDeSelect();
			lrBuy.SetActive(true);
			if (true == globals.bPersonalLicencing)
			{
				// For personal licensing, also opens an external page whose host comes from the
				// _URL_CONTINUE text.
				Application.OpenURL("https://"+ parser.Txt("_URL_CONTINUE"));
			}
			break;
		case 10:
			HelpDeSelect();
			MenuMain.SetActive(false);
			lrDepartment.SetActive(true);
			break;
		case 11:
			HelpDeSelect();
			MenuMain.SetActive(false);
			goExiting.SetActive(true);
			break;
		// State 12 neither clears help nor has a leave case, so its panel stays shown.
		case 12:
			MenuMain.SetActive(false);
			goAccountDeleted.SetActive(true);
			break;
		default:
			break;
		}
		// Stored only after both switches, so each change is handled exactly once.
		iPrevState = globals.iProgramState;	// store state for next check
	}
}
