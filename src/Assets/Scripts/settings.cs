/*
 * Drives a settings screen: it copies stored preferences and shared values on globals into UI
 * toggles and input fields, and copies the user's edits back. OnEnable first calls setGuiMappings,
 * which points each private control field at its std_ or mob_ twin, and then calls SettingsLoad,
 * which fills those controls. SettingsChange rebuilds the shared values from the controls, packing
 * groups of toggles into integer bit masks, and sets bSettingsNeedSave. The bSaveDisable and
 * iProgramState flags keep SettingsChange from acting while a load is in progress or outside state
 * 2. Update handles language changes and reload requests, and it gates the favourites option;
 * other methods handle licence codes and deleting the account over HTTP.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using SimpleSQL;
using TMPro;
using System;
using UnityEngine.Networking;

/// <summary>
/// Unity component for the settings screen. Its methods read and write the static globals state and
/// PlayerPrefs, so several other components share every value it changes.
/// </summary>
public class settings : MonoBehaviour
{
    /// <summary>
    /// Most controls come in threes: a public mob_ and std_ field set in the Inspector, plus a
    /// private field without a prefix. All other code uses only the private field, which
    /// setGuiMappings fills from one of the two public ones.
    /// </summary>
    public GameObject mob_goNotificationSound;
    public GameObject std_goNotificationSound;
    private GameObject goNotificationSound;

    public Toggle mob_tglDarkmodeOff;
    public Toggle std_tglDarkmodeOff;
    private Toggle tglDarkmodeOff;
    public Toggle mob_tglDarkmodeOn;
    public Toggle std_tglDarkmodeOn;
    private Toggle tglDarkmodeOn;

    public Toggle mob_tglMusicOn;
    public Toggle std_tglMusicOn;
    private Toggle tglMusicOn;
    public Toggle mob_tglMusicOff;
    public Toggle std_tglMusicOff;
    private Toggle tglMusicOff;

    public Toggle mob_tglQualityH264;
    public Toggle std_tglQualityH264;
    private Toggle tglQualityH264;

    public Toggle mob_tglQualityH265;
    public Toggle std_tglQualityH265;
    private Toggle tglQualityH265;

    /// <summary>
    /// Panel for the high, medium and low quality choice. It is shown while H.264 is off and hidden
    /// while it is on, both in SettingsLoad and in SettingsChange.
    /// </summary>
    public GameObject mob_goQuality;
    public GameObject std_goQuality;
    private GameObject goQuality;

    public Toggle mob_tglQualityHigh;
    public Toggle std_tglQualityHigh;
    private Toggle tglQualityHigh;
    public Toggle mob_tglQualityMedium;
    public Toggle std_tglQualityMedium;
    private Toggle tglQualityMedium;
    public Toggle mob_tglQualityLow;
    public Toggle std_tglQualityLow;
    private Toggle tglQualityLow;

    public Toggle mob_tglTiming30;
    public Toggle std_tglTiming30;
    private Toggle tglTiming30;

    public Toggle mob_tglTiming45;
    public Toggle std_tglTiming45;
    private Toggle tglTiming45;

    public Toggle mob_tglTiming60;
    public Toggle std_tglTiming60;
    private Toggle tglTiming60;

    public Toggle mob_tglTiming75;
    public Toggle std_tglTiming75;
    private Toggle tglTiming75;

    public Toggle mob_tglTiming90;
    public Toggle std_tglTiming90;
    private Toggle tglTiming90;

    public Toggle mob_tglTiming120;
    public Toggle std_tglTiming120;
    private Toggle tglTiming120;

    public Toggle mob_tglTimingOwn;
    public Toggle std_tglTimingOwn;
    private Toggle tglTimingOwn;

    public Toggle mob_tglTimingOff;
    public Toggle std_tglTimingOff;
    private Toggle tglTimingOff;

    public Toggle mob_tglTimingOwn1;
    public Toggle std_tglTimingOwn1;
    private Toggle tglTimingOwn1;

    public Toggle mob_tglTimingOwn2;
    public Toggle std_tglTimingOwn2;
    private Toggle tglTimingOwn2;

    public Toggle mob_tglTimingOwn3;
    public Toggle std_tglTimingOwn3;
    private Toggle tglTimingOwn3;

    public Toggle mob_tglTimingOwn4;
    public Toggle std_tglTimingOwn4;
    private Toggle tglTimingOwn4;

    public Toggle mob_tglTimingOwn5;
    public Toggle std_tglTimingOwn5;
    private Toggle tglTimingOwn5;

    public Toggle mob_tglTimingOwn6;
    public Toggle std_tglTimingOwn6;
    private Toggle tglTimingOwn6;

    public Toggle mob_tglTimingOwn7;
    public Toggle std_tglTimingOwn7;
    private Toggle tglTimingOwn7;

    public Toggle mob_tglTimingOwn8;
    public Toggle std_tglTimingOwn8;
    private Toggle tglTimingOwn8;

    public Toggle mob_tglTimingDay1;
    public Toggle std_tglTimingDay1;
    private Toggle tglTimingDay1;

    public Toggle mob_tglTimingDay2;
    public Toggle std_tglTimingDay2;
    private Toggle tglTimingDay2;

    public Toggle mob_tglTimingDay3;
    public Toggle std_tglTimingDay3;
    private Toggle tglTimingDay3;

    public Toggle mob_tglTimingDay4;
    public Toggle std_tglTimingDay4;
    private Toggle tglTimingDay4;

    public Toggle mob_tglTimingDay5;
    public Toggle std_tglTimingDay5;
    private Toggle tglTimingDay5;

    public Toggle mob_tglTimingDay6;
    public Toggle std_tglTimingDay6;
    private Toggle tglTimingDay6;

    public Toggle mob_tglTimingDay7;
    public Toggle std_tglTimingDay7;
    private Toggle tglTimingDay7;

    public TMP_InputField mob_txtTimingOwn1;
    public TMP_InputField std_txtTimingOwn1;
    private TMP_InputField txtTimingOwn1;

    public TMP_InputField mob_txtTimingOwn2;
    public TMP_InputField std_txtTimingOwn2;
    private TMP_InputField txtTimingOwn2;

    public TMP_InputField mob_txtTimingOwn3;
    public TMP_InputField std_txtTimingOwn3;
    private TMP_InputField txtTimingOwn3;

    public TMP_InputField mob_txtTimingOwn4;
    public TMP_InputField std_txtTimingOwn4;
    private TMP_InputField txtTimingOwn4;

    public TMP_InputField mob_txtTimingOwn5;
    public TMP_InputField std_txtTimingOwn5;
    private TMP_InputField txtTimingOwn5;

    public TMP_InputField mob_txtTimingOwn6;
    public TMP_InputField std_txtTimingOwn6;
    private TMP_InputField txtTimingOwn6;

    public TMP_InputField mob_txtTimingOwn7;
    public TMP_InputField std_txtTimingOwn7;
    private TMP_InputField txtTimingOwn7;

    public TMP_InputField mob_txtTimingOwn8;
    public TMP_InputField std_txtTimingOwn8;
    private TMP_InputField txtTimingOwn8;

    public TMP_InputField mob_txtTimingBegin;
    public TMP_InputField std_txtTimingBegin;
    private TMP_InputField txtTimingBegin;

    public TMP_InputField mob_txtTimingEnd;
    public TMP_InputField std_txtTimingEnd;
    private TMP_InputField txtTimingEnd;

    /// <summary>
    /// These three toggles choose between three random modes, which are favourites, random groups
    /// and body groups. In SettingsChange, whichever of them is on decides the base value of
    /// globals.iRandomSettings.
    /// </summary>
    public Toggle mob_tglBodyGroups;
    public Toggle std_tglBodyGroups;
    private Toggle tglBodyGroups;

    public Toggle mob_tglRandomGroups;
    public Toggle std_tglRandomGroups;
    private Toggle tglRandomGroups;

    public Toggle mob_tglRandomFav;
    public Toggle std_tglRandomFav;
    private Toggle tglRandomFav;

    /// <summary>
    /// Update shows this hint object when fewer than three favourites exist, and it also switches
    /// the favourites toggle off and makes it non-interactable.
    /// </summary>
    public GameObject mob_tglRandomFavTooltip;
    public GameObject std_tglRandomFavTooltip;
    private GameObject tglRandomFavTooltip;
    
    /// <summary>
    /// The ToggleGroup that holds the random-mode toggles. Update sets its allowSwitchOff to false
    /// once any of the three modes is on.
    /// </summary>
    public ToggleGroup mob_tab3;
    public ToggleGroup std_tab3;
    private ToggleGroup tab3;

    public Toggle mob_tglRandomSitting;
    public Toggle std_tglRandomSitting;
    private Toggle tglRandomSitting;

    public Toggle mob_tglRandomStanding;
    public Toggle std_tglRandomStanding;
    private Toggle tglRandomStanding;

    public Toggle mob_tglRandomGroup1;
    public Toggle std_tglRandomGroup1;
    private Toggle tglRandomGroup1;
    public Toggle mob_tglRandomGroup2;
    public Toggle std_tglRandomGroup2;
    private Toggle tglRandomGroup2;
    public Toggle mob_tglRandomGroup3;
    public Toggle std_tglRandomGroup3;
    private Toggle tglRandomGroup3;
    public Toggle mob_tglRandomGroup4;
    public Toggle std_tglRandomGroup4;
    private Toggle tglRandomGroup4;
    public Toggle mob_tglRandomGroup5;
    public Toggle std_tglRandomGroup5;
    private Toggle tglRandomGroup5;
    public Toggle mob_tglRandomGroup6;
    public Toggle std_tglRandomGroup6;
    private Toggle tglRandomGroup6;
    public Toggle mob_tglRandomGroup7;
    public Toggle std_tglRandomGroup7;
    private Toggle tglRandomGroup7;
    public Toggle mob_tglRandomGroup8;
    public Toggle std_tglRandomGroup8;
    private Toggle tglRandomGroup8;
    public Toggle mob_tglRandomGroup9;
    public Toggle std_tglRandomGroup9;
    private Toggle tglRandomGroup9;
    public Toggle mob_tglRandomGroup10;
    public Toggle std_tglRandomGroup10;
    private Toggle tglRandomGroup10;
    public Toggle mob_tglRandomGroup11;
    public Toggle std_tglRandomGroup11;
    private Toggle tglRandomGroup11;
    public Toggle mob_tglRandomGroup12;
    public Toggle std_tglRandomGroup12;
    private Toggle tglRandomGroup12;
    public Toggle mob_tglRandomGroup13;
    public Toggle std_tglRandomGroup13;
    private Toggle tglRandomGroup13;
    public Toggle mob_tglRandomGroup14;
    public Toggle std_tglRandomGroup14;
    private Toggle tglRandomGroup14;
    public Toggle mob_tglRandomGroup15;
    public Toggle std_tglRandomGroup15;
    private Toggle tglRandomGroup15;
    public Toggle mob_tglRandomGroup16;
    public Toggle std_tglRandomGroup16;
    private Toggle tglRandomGroup16;

    public Toggle mob_tglBodySit;
    public Toggle std_tglBodySit;
    private Toggle tglBodySit;

    public Toggle mob_tglBodyStand;
    public Toggle std_tglBodyStand;
    private Toggle tglBodyStand;

    public Toggle mob_tglBodyGroup1;
    public Toggle std_tglBodyGroup1;
    private Toggle tglBodyGroup1;
    public Toggle mob_tglBodyGroup2;
    public Toggle std_tglBodyGroup2;
    private Toggle tglBodyGroup2;
    public Toggle mob_tglBodyGroup3;
    public Toggle std_tglBodyGroup3;
    private Toggle tglBodyGroup3;
    public Toggle mob_tglBodyGroup4;
    public Toggle std_tglBodyGroup4;
    private Toggle tglBodyGroup4;
    public Toggle mob_tglBodyGroup5;
    public Toggle std_tglBodyGroup5;
    private Toggle tglBodyGroup5;
    public Toggle mob_tglBodyGroup6;
    public Toggle std_tglBodyGroup6;
    private Toggle tglBodyGroup6;
    public Toggle mob_tglBodyGroup7;
    public Toggle std_tglBodyGroup7;
    private Toggle tglBodyGroup7;
    public Toggle mob_tglBodyGroup8;
    public Toggle std_tglBodyGroup8;
    private Toggle tglBodyGroup8;
    public Toggle mob_tglBodyGroup9;
    public Toggle std_tglBodyGroup9;
    private Toggle tglBodyGroup9;

    public Toggle mob_tglNotificationWaves;
    public Toggle std_tglNotificationWaves;
    private Toggle tglNotificationWaves;
    public Toggle mob_tglNotificationBirds;
    public Toggle std_tglNotificationBirds;
    private Toggle tglNotificationBirds;
    public Toggle mob_tglNotificationWhistle;
    public Toggle std_tglNotificationWhistle;
    private Toggle tglNotificationWhistle;
    public Toggle mob_tglNotificationDefault;
    public Toggle std_tglNotificationDefault;
    private Toggle tglNotificationDefault;
    public Toggle mob_tglNotificationMute;
    public Toggle std_tglNotificationMute;
    private Toggle tglNotificationMute;

    public GameObject mob_goEmail;
    public GameObject std_goEmail;
    private GameObject goEmail;

    public TMP_InputField mob_txtLic;
    public TMP_InputField std_txtLic;
    private TMP_InputField txtLic;

    public TextMeshProUGUI mob_txtLicValid;
    public TextMeshProUGUI std_txtLicValid;
    private TextMeshProUGUI txtLicValid;

    /// <summary>
    /// Panel holding the eight custom time slots. It is visible only while the "own" timing toggle
    /// is on.
    /// </summary>
    public GameObject mob_goOwnTimes;
    public GameObject std_goOwnTimes;
    private GameObject goOwnTimes;

    /// <summary>
    /// Panel for the begin and end times. SettingsChange hides it when timing is switched off.
    /// </summary>
    public GameObject mob_goTimeScope;
    public GameObject std_goTimeScope;
    private GameObject goTimeScope;

    public GameObject mob_goGroups;
    public GameObject std_goGroups;
    private GameObject goGroups;

    /// <summary>
    /// SettingsLoad hides this object each time it runs, provided the field has been assigned.
    /// </summary>
    public GameObject mob_goMeeting;
    public GameObject std_goMeeting;
    private GameObject goMeeting;

    public Toggle mob_tglMeetingOn;
    public Toggle std_tglMeetingOn;
    private Toggle tglMeetingOn;
    public Toggle mob_tglMeetingOff;
    public Toggle std_tglMeetingOff;
    private Toggle tglMeetingOff;

    public TextMeshProUGUI mob_txtEmail;
    public TextMeshProUGUI std_txtEmail;
    private TextMeshProUGUI txtEmail;

    /// <summary>
    /// Version labels. Unlike the other pairs these have no private alias: setGuiMappings writes
    /// "V." plus Application.version into whichever one it selects.
    /// </summary>
    public TextMeshProUGUI mod_labVersion;
    public TextMeshProUGUI std_labVersion;

    /// <summary>
    /// Time-string checker. SettingsChange copies a custom, begin or end time into globals only
    /// when TimeValidate accepts that field's text. A rejected entry leaves the previous stored
    /// value as it was.
    /// </summary>
    public validator objValidator;
    public terms Terms;
    public GameObject mob_goDeleteAccount;
    public GameObject std_goDeleteAccount;
    private GameObject goDeleteAccount;

    /// <summary>
    /// Receives either the network error or the server's reply text when deleting the account
    /// fails. DeleteAccountAsk clears it each time the confirm dialog opens.
    /// </summary>
    public TextMeshProUGUI txtDeleteAccountError;

    /// <summary>
    /// Works through the text in the licence field. Three fixed codes set the HR mode level and
    /// return early. Any other text goes to globals.LicenceValidate, and the resulting expiry date,
    /// or a translated "invalid" message, goes into txtLicValid. SettingsLoad and SettingsChange
    /// call it, and so does Update after the language changes, so the message is rebuilt in the new
    /// language.
    /// </summary>
    public void LicValidate()
    {
        string dtExpire = "";
        // Each fixed code writes mode_hr to PlayerPrefs, saves at once and mirrors the value into
        // globals.iHrMode. The codes give 1, 2 and 0 in that order. Because of the return,
        // globals.dtLicenceValid is left unchanged when one of these codes is entered.
        if ("BBA1189A89CA428DF7CE353DB8D79C" == txtLic.text)
        {
            txtLicValid.text = "HR mode activated";
            PlayerPrefs.SetInt("mode_hr", 1);
            PlayerPrefs.Save();
            globals.iHrMode = 1;
            return;
        }
        if ("BBA1189A89CA428DF7CE353DB8D79E" == txtLic.text)
        {
            txtLicValid.text = "HR mode2 activated";
            PlayerPrefs.SetInt("mode_hr", 2);
            PlayerPrefs.Save();
            globals.iHrMode = 2;
            return;
        }
        if ("BBA1189A89CA428DF7CE353DB8D79D" == txtLic.text)
        {
            txtLicValid.text = "HR mode disactivated";
            PlayerPrefs.SetInt("mode_hr", 0);
            PlayerPrefs.Save();
            globals.iHrMode = 0;
            return;
        }

        // The result is stored globally, so other code sees the outcome of the latest check even
        // when the text is empty or unknown.
        globals.dtLicenceValid = globals.LicenceValidate(txtLic.text);

        // default(DateTime), the minimum DateTime value, marks a rejected key. Any other date
        // counts as the expiry date.
        if (default(DateTime) == globals.dtLicenceValid)
        {
            txtLicValid.text = parser.Txt("_INVALID_LICENSE_KEY");
        }
        else
        {
            // The date is built as day.month.year from plain integer ToString calls, so there is
            // no zero padding and day 5 of month 3 prints as "5.3." followed by the year.
            dtExpire = globals.dtLicenceValid.Day.ToString() + "." + globals.dtLicenceValid.Month.ToString() + "." + globals.dtLicenceValid.Year.ToString();
            txtLicValid.text = parser.Txt("_LICENSE_VALID_UNTIL") + dtExpire;
        }
    }

    /// <summary>
    /// Reads the static int field SDK_INT of the Java class android.os.Build$VERSION through JNI.
    /// This works only when the app runs on Android with a JVM available.
    /// </summary>
    public int GetSDKLevel()
    {
        var clazz = AndroidJNI.FindClass("android.os.Build$VERSION");
        var fieldID = AndroidJNI.GetStaticFieldID(clazz, "SDK_INT", "I");
        return AndroidJNI.GetStaticIntField(clazz, fieldID);
    }

    /// <summary>
    /// Always returns true, so the first-run branch in SettingsLoad always chooses the value 0 for
    /// qualityh264.
    /// </summary>
    private bool h265CapableDevice()
    {

        return true;
    }

    /// <summary>
    /// Clears the shown e-mail address and sets program state 1. In that state SettingsChange
    /// returns at once, because it acts only in state 2.
    /// </summary>
    public void changeEmail()
    {
        txtEmail.text = "";
        globals.iProgramState = 1;
    }

    /// <summary>
    /// Brings the UI in line with stored and global state. It reads PlayerPrefs for music, dark
    /// mode and quality, reads globals for timing, masks, times, notification sound and meeting,
    /// then revalidates the licence and rebuilds the random pool. It needs setGuiMappings to have
    /// run first, since every private control field it uses is null until then.
    /// </summary>
    public void SettingsLoad()
    {
        // Setting Toggle.isOn raises onValueChanged in Unity UI. While this flag is true, any such
        // call that reaches SettingsChange or SelectLanguage2 returns at once, so half-loaded
        // controls are not written back. The flag is cleared at the end of the method.
        globals.bSaveDisable = true;

        // A raw read using the default 999, so 999 here means the key has never been stored. The
        // first-run block below tests for it, and the value of iQuality is replaced later in this
        // method.
        globals.iQuality = PlayerPrefs.GetInt("qualityh264", 999);

        // Unity's bool conversion on GameObject is false both when the field is unassigned and
        // when the object has been destroyed.
        if (goMeeting)
        {
            goMeeting.SetActive(false);
        }

        // The H.265 toggle is forced on and only the H.265 controls are shown. Then qualityh264 is
        // written as 0, so the reads below see 0 whatever was stored before.
        std_tglQualityH265.isOn = true;
        mob_tglQualityH264.gameObject.SetActive(false);
        std_tglQualityH264.gameObject.SetActive(false);
        mob_tglQualityH265.gameObject.SetActive(true);
        std_tglQualityH265.gameObject.SetActive(true);
        PlayerPrefs.SetInt("qualityh264", 0);

        // First run only: the codec key is written according to h265CapableDevice and quality is
        // set to 1 (high), then both are saved. On later runs the stored quality is used as it is.
        if (999 == globals.iQuality)
        {
            if (h265CapableDevice())
            {
                PlayerPrefs.SetInt("qualityh264", 0);
            }
            else
            {
                PlayerPrefs.SetInt("qualityh264", 1);
            }

            PlayerPrefs.SetInt("quality", 1);
            PlayerPrefs.Save();
        }

        // Music defaults to on. Only a stored 0 switches it off; any other stored value counts as
        // on.
        if (PlayerPrefs.GetInt("music", 1) == 0)
        {
            tglMusicOff.isOn = true;
            globals.bMusic   = false;
        }
        else 
        { 
            tglMusicOn.isOn = true;
            globals.bMusic   = true;
        }

        // Dark mode defaults to off. Any nonzero stored value turns it on.
        if (PlayerPrefs.GetInt("darkmode", 0) == 0)
        {
            tglDarkmodeOff.isOn = true;
            globals.bDarkmode   = false;
        }
        else
        {
            tglDarkmodeOn.isOn = true;
            globals.bDarkmode   = true;
        }

        // After the forced write above this read returns 0, so this branch sets bQualityH264 to
        // false and shows the quality panel.
        if (PlayerPrefs.GetInt("qualityh264", 0) == 0)
        {
            tglQualityH264.isOn = false;
            globals.bQualityH264 = false;
            goQuality.SetActive(true);
        }
        else 
        {
            tglQualityH264.isOn = true;
            globals.bQualityH264 = true;
            goQuality.SetActive(false);
        }

        // Quality codes are 1 high, 2 medium and 3 low. A missing key (999) becomes 2. A stored
        // value outside 1–3 switches none of the three toggles on.
        globals.iQuality = PlayerPrefs.GetInt("quality", 999);
        if (999 == globals.iQuality)
        {
            globals.iQuality = 2;
        }

        if (1 == globals.iQuality)
        {
            tglQualityHigh.isOn = true;
        }
        if (2 == globals.iQuality)
        {
            tglQualityMedium.isOn = true;
        }
        if (3 == globals.iQuality)
        {
            tglQualityLow.isOn = true;
        }

        // Timing values 30, 45, 60, 75, 90 and 120 each have their own toggle. Every toggle is set
        // explicitly on or off, so at most one of these six ends up on.
        if (30 == globals.iSettingsTiming)
        {
             tglTiming30.isOn = true;
        }
        else
        {
            tglTiming30.isOn = false;
        }

        if (45 == globals.iSettingsTiming)
        {
             tglTiming45.isOn = true;
        }
        else
        {
            tglTiming45.isOn = false;
        }

        if (60 == globals.iSettingsTiming)
        {
             tglTiming60.isOn = true;
        }
        else
        {
            tglTiming60.isOn = false;
        }

        if (75 == globals.iSettingsTiming)
        {
             tglTiming75.isOn = true;
        }
        else
        {
            tglTiming75.isOn = false;
        }

        if (90 == globals.iSettingsTiming)
        {
             tglTiming90.isOn = true;
        }
        else
        {
            tglTiming90.isOn = false;
        }

        if (120 == globals.iSettingsTiming)
        {
             tglTiming120.isOn = true;
        }
        else
        {
            tglTiming120.isOn = false;
        }
        
        // In the timing value, 0 stands for "off" and 99999 stands for the custom time list.
        // Neither can clash with the fixed intervals above.
        if (globals.iSettingsTiming == 0)
        {
            tglTimingOff.isOn   = true;
        }
        else
        {
            tglTimingOff.isOn = false;
        }

        if (99999 == globals.iSettingsTiming)
        {
            tglTimingOwn.isOn   = true;
        }
        else
        {
            tglTimingOwn.isOn = false;
        }

        // The custom-times panel is shown only after the toggle has been set from the stored
        // value, so the panel matches the timing that was loaded.
        if (tglTimingOwn.isOn)
        {
            goOwnTimes.SetActive(true);
        }
        else
        {
            goOwnTimes.SetActive(false);
        }


        // These three mode flags only switch their toggles on. A mode whose bit is clear is not
        // switched off here.
        if ((globals.iRandomSettings & Constants.RANDOM_FAVOURITES) > 0)
        {
            tglRandomFav.isOn   = true;
        }

        if ((globals.iRandomSettings & Constants.RANDOM_GROUPS) > 0)
        {
            tglRandomGroups.isOn    = true;
        }

        if ((globals.iRandomSettings & Constants.RANDOM_BODY_GROUPS) > 0)
        {
            tglBodyGroups.isOn  = true;
        }

        // The sitting and standing flags are set both ways, independent of which random mode is
        // chosen.
        if ((globals.iRandomSettings & Constants.RANDOM_SITTING) > 0)
        {
            tglRandomSitting.isOn = true;
        }
        else
        {
            tglRandomSitting.isOn = false;
        }

        if ((globals.iRandomSettings & Constants.RANDOM_STANDING) > 0)
        {
            tglRandomStanding.isOn = true;
        }
        else
        {
            tglRandomStanding.isOn = false;
        }


        // Bit n-1 of iSettingsDayMask drives toggle Day n. For example, a mask of 69 (1+4+64)
        // turns on Day1, Day3 and Day7 and turns the other four off.
        if ((globals.iSettingsDayMask & 1) > 0)
        {
            tglTimingDay1.isOn = true;
        }
        else
        {
            tglTimingDay1.isOn = false;
        }

        if ((globals.iSettingsDayMask & 2) > 0)
        {
            tglTimingDay2.isOn = true;
        }
        else
        {
            tglTimingDay2.isOn = false;
        }

        if ((globals.iSettingsDayMask & 4) > 0)
        {
            tglTimingDay3.isOn = true;
        }
        else
        {
            tglTimingDay3.isOn = false;
        }

        if ((globals.iSettingsDayMask & 8) > 0)
        {
            tglTimingDay4.isOn = true;
        }
        else
        {
            tglTimingDay4.isOn = false;
        }

        if ((globals.iSettingsDayMask & 16) > 0)
        {
            tglTimingDay5.isOn = true;
        }
        else
        {
            tglTimingDay5.isOn = false;
        }

        if ((globals.iSettingsDayMask & 32) > 0)
        {
            tglTimingDay6.isOn = true;
        }
        else
        {
            tglTimingDay6.isOn = false;
        }

        if ((globals.iSettingsDayMask & 64) > 0)
        {
            tglTimingDay7.isOn = true;
        }
        else
        {
            tglTimingDay7.isOn = false;
        }

        
        // Body-group mask layout: bit value 1 is sit, 2 is stand, and 4 up to 1024 are groups 1 to
        // 9. A mask of 6 therefore means stand plus group 1.
        if ((globals.iSettingsBodyGroups & 1) > 0)
        {
            tglBodySit.isOn = true;
        }
        else
        {
            tglBodySit.isOn = false;
        }

        if ((globals.iSettingsBodyGroups & 2) > 0)
        {
            tglBodyStand.isOn = true;
        }
        else
        {
            tglBodyStand.isOn = false;
        }

        if ((globals.iSettingsBodyGroups & 4) > 0)
        {
            tglBodyGroup1.isOn = true;
        }
        else
        {
            tglBodyGroup1.isOn = false;
        }

        if ((globals.iSettingsBodyGroups & 8) > 0)
        {
            tglBodyGroup2.isOn = true;
        }
        else
        {
            tglBodyGroup2.isOn = false;
        }

        if ((globals.iSettingsBodyGroups & 16) > 0)
        {
            tglBodyGroup3.isOn = true;
        }
        else
        {
            tglBodyGroup3.isOn = false;
        }

        if ((globals.iSettingsBodyGroups & 32) > 0)
        {
            tglBodyGroup4.isOn = true;
        }
        else
        {
            tglBodyGroup4.isOn = false;
        }

        if ((globals.iSettingsBodyGroups & 64) > 0)
        {
            tglBodyGroup5.isOn = true;
        }
        else
        {
            tglBodyGroup5.isOn = false;
        }

        if ((globals.iSettingsBodyGroups & 128) > 0)
        {
            tglBodyGroup6.isOn = true;
        }
        else
        {
            tglBodyGroup6.isOn = false;
        }

        if ((globals.iSettingsBodyGroups & 256) > 0)
        {
            tglBodyGroup7.isOn = true;
        }
        else
        {
            tglBodyGroup7.isOn = false;
        }

        if ((globals.iSettingsBodyGroups & 512) > 0)
        {
            tglBodyGroup8.isOn = true;
        }
        else
        {
            tglBodyGroup8.isOn = false;
        }

        if ((globals.iSettingsBodyGroups & 1024) > 0)
        {
            tglBodyGroup9.isOn = true;
        }
        else
        {
            tglBodyGroup9.isOn = false;
        }

        
        // Sixteen random-group toggles map to bit values 1 up to 32768. Any bits above those are
        // ignored.
        if ((globals.iSettingsRandomGroups & 1) > 0)
        {
            tglRandomGroup1.isOn = true;
        }
        else
        {
            tglRandomGroup1.isOn = false; 
        }
        if ((globals.iSettingsRandomGroups & 2) > 0)
        {
             tglRandomGroup2.isOn = true;
        }
        else
        {
            tglRandomGroup2.isOn = false; 
        }
        if ((globals.iSettingsRandomGroups & 4) > 0)
        {
            tglRandomGroup3.isOn = true;
        }
        else
        {
            tglRandomGroup3.isOn = false; 
        }
        if ((globals.iSettingsRandomGroups & 8) > 0)
        {
            tglRandomGroup4.isOn = true;
        }
        else
        {
            tglRandomGroup4.isOn = false; 
        }
        if ((globals.iSettingsRandomGroups & 16) > 0)
        {
            tglRandomGroup5.isOn = true;
        }
        else
        {
            tglRandomGroup5.isOn = false; 
        }
        if ((globals.iSettingsRandomGroups & 32) > 0)
        {
            tglRandomGroup6.isOn = true;
        }
        else
        {
            tglRandomGroup6.isOn = false; 
        }
        if ((globals.iSettingsRandomGroups & 64) > 0)
        {
            tglRandomGroup7.isOn = true;
        }
        else
        {
            tglRandomGroup7.isOn = false; 
        }
        if ((globals.iSettingsRandomGroups & 128) > 0)
        {
            tglRandomGroup8.isOn = true;
        }
        else
        {
            tglRandomGroup8.isOn = false; 
        }
        if ((globals.iSettingsRandomGroups & 256) > 0)
        {
            tglRandomGroup9.isOn = true;
        }
        else
        {
            tglRandomGroup9.isOn = false; 
        }
        if ((globals.iSettingsRandomGroups & 512) > 0)
        {
            tglRandomGroup10.isOn = true;
        }
        else
        {
            tglRandomGroup10.isOn = false; 
        }
        if ((globals.iSettingsRandomGroups & 1024) > 0)
        {
            tglRandomGroup11.isOn = true;
        }
        else
        {
            tglRandomGroup11.isOn = false; 
        }
        if ((globals.iSettingsRandomGroups & 2048) > 0)
        {
            tglRandomGroup12.isOn = true;
        }
        else
        {
            tglRandomGroup12.isOn = false; 
        }
        if ((globals.iSettingsRandomGroups & 4096) > 0)
        {
            tglRandomGroup13.isOn = true;
        }
        else
        {
            tglRandomGroup13.isOn = false; 
        }
        if ((globals.iSettingsRandomGroups & 8192) > 0)
        {
            tglRandomGroup14.isOn = true;
        }
        else
        {
            tglRandomGroup14.isOn = false; 
        }
        if ((globals.iSettingsRandomGroups & 16384) > 0)
        {
            tglRandomGroup15.isOn = true;
        }
        else
        {
            tglRandomGroup15.isOn = false; 
        }
        if ((globals.iSettingsRandomGroups & 32768) > 0)
        {
            tglRandomGroup16.isOn = true;
        }
        else
        {
            tglRandomGroup16.isOn = false; 
        }


        // Each of the eight custom time slots has its own enable bit, with values 1 up to 128. The
        // matching time text is loaded separately below.
        if ((globals.iSettingsTimingOwn & 1) > 0)
        {
            tglTimingOwn1.isOn = true;
        }
        else
        {
            tglTimingOwn1.isOn = false;
        }

        if ((globals.iSettingsTimingOwn & 2) > 0)
        {
            tglTimingOwn2.isOn = true;
        }
        else
        {
            tglTimingOwn2.isOn = false;
        }

        if ((globals.iSettingsTimingOwn & 4) > 0)
        {
            tglTimingOwn3.isOn = true;
        }
        else
        {
            tglTimingOwn3.isOn = false;
        }

        if ((globals.iSettingsTimingOwn & 8) > 0)
        {
            tglTimingOwn4.isOn = true;
        }
        else
        {
            tglTimingOwn4.isOn = false;
        }

        if ((globals.iSettingsTimingOwn & 16) > 0)
        {
            tglTimingOwn5.isOn = true;
        }
        else
        {
            tglTimingOwn5.isOn = false;
        }

        if ((globals.iSettingsTimingOwn & 32) > 0)
        {
            tglTimingOwn6.isOn = true;
        }
        else
        {
            tglTimingOwn6.isOn = false;
        }

        if ((globals.iSettingsTimingOwn & 64) > 0)
        {
            tglTimingOwn7.isOn = true;
        }
        else
        {
            tglTimingOwn7.isOn = false;
        }

        if ((globals.iSettingsTimingOwn & 128) > 0)
        {
            tglTimingOwn8.isOn = true;
        }
        else
        {
            tglTimingOwn8.isOn = false;
        }

        // Text is copied as stored. Validation happens only when SettingsChange copies the fields
        // back.
        txtTimingOwn1.text = globals.sSettingsOwnTime1;
        txtTimingOwn2.text = globals.sSettingsOwnTime2;
        txtTimingOwn3.text = globals.sSettingsOwnTime3;
        txtTimingOwn4.text = globals.sSettingsOwnTime4;
        txtTimingOwn5.text = globals.sSettingsOwnTime5;
        txtTimingOwn6.text = globals.sSettingsOwnTime6;
        txtTimingOwn7.text = globals.sSettingsOwnTime7;
        txtTimingOwn8.text = globals.sSettingsOwnTime8;

        txtTimingBegin.text = globals.sSettingsTimingBegin;      
        txtTimingEnd.text   = globals.sSettingsTimingEnd;

        // Putting the stored code into the field lets the LicValidate call near the end of this
        // method check it.
        txtLic.text = globals.sSettingsLicCode;


        // The e-mail row is shown only when an address is stored. An empty string hides it.
        txtEmail.text = PlayerPrefs.GetString("email", "");
        if (txtEmail.text != "")
        {
            goEmail.SetActive(true);
        }
        else
        {
            goEmail.SetActive(false);
        }


        // Notification sound codes are 0 mute, 1 default, 2 waves, 3 birds and 4 whistle. Each
        // toggle is set on or off explicitly.
        if (0 == globals.iNotificationSound)
        {
            tglNotificationMute.isOn = true;
        }
        else
        {
            tglNotificationMute.isOn = false;
        }


        if (1 == globals.iNotificationSound)
        {
            tglNotificationDefault.isOn = true;
        }
        else
        {
            tglNotificationDefault.isOn = false;
        }

        if (2 == globals.iNotificationSound)
        {
            tglNotificationWaves.isOn = true;
        }
        else
        {
             tglNotificationWaves.isOn = false;
        }

        if (3 == globals.iNotificationSound)
        {
            tglNotificationBirds.isOn = true;
        }
        else
        {
            tglNotificationBirds.isOn = false;
        }

        if (4 == globals.iNotificationSound)
        {
            tglNotificationWhistle.isOn = true;
        }
        else
        {
            tglNotificationWhistle.isOn = false;
        }

        // The meeting value is inverted against its toggle names: 0 turns the "on" toggle on, and
        // any other value turns the "off" toggle on.
        if (globals.iMeeting == 0)
        {
            tglMeetingOn.isOn = true;
        }
        else
        {
            tglMeetingOff.isOn = true;
        }

        // Revalidates the licence text loaded above, which also writes globals.dtLicenceValid.
        LicValidate();

        PlayerPrefs.Save();
        
        // The pool is rebuilt after all masks are known, because it depends on the random
        // settings.
        globals.initRandomPool();

        // bSaveDisable is cleared only after every toggle has been set. bSettingsLoaded tells
        // other components that the UI now reflects stored state.
        globals.bSaveDisable = false;
        globals.bSettingsLoaded = true;
    }

    /// <summary>
    /// Runs when the user edits a control. It reads every control into globals and writes music,
    /// dark mode, codec and quality to PlayerPrefs. When the codec or quality changes, downloaded
    /// media is removed. It ends by rebuilding the random pool and setting bSettingsNeedSave, so
    /// the actual save of the globals happens somewhere else.
    /// </summary>
    public void SettingsChange()
    {
        int iQualityH264;
        int iQuality;
        int iMusic;

        // Only state 2 accepts changes. SelectLanguage sets that state when the licence is OK, and
        // changeEmail leaves it.
        if (2 != globals.iProgramState){ return; }

        // This call comes from SettingsLoad setting toggles, so it is ignored.
        if (true == globals.bSaveDisable){ return; }

        // Values as stored before this change, kept so they can be compared after the new values
        // are written. The defaults match the ones used in SettingsLoad.
        iQualityH264 = PlayerPrefs.GetInt("qualityh264", 0);
        iQuality = PlayerPrefs.GetInt("quality", 999);
        iMusic = PlayerPrefs.GetInt("music", 999);

        if (tglMusicOn.isOn)
        {
            globals.bMusic = true;
            PlayerPrefs.SetInt("music", 1);
        }
        else
        {
            globals.bMusic = false;
            PlayerPrefs.SetInt("music", 0);
        }

        if (tglDarkmodeOn.isOn)
        {
            globals.bDarkmode = true;
            PlayerPrefs.SetInt("darkmode", 1);
        }
        else
        {
            globals.bDarkmode = false;
            PlayerPrefs.SetInt("darkmode", 0);
        }

        // H.265 is tested second, so it wins if both toggles are somehow on. If neither is on,
        // bQualityH264 keeps its earlier value.
        if (tglQualityH264.isOn)
        {
            globals.bQualityH264 = true;
        }
        if (tglQualityH265.isOn)
        {
            globals.bQualityH264 = false;
        }
        if (globals.bQualityH264)
        {
            goQuality.SetActive(false);
        }
        else
        {
            goQuality.SetActive(true);
        }


        // Maps the toggles back to 1, 2 or 3. If none is on, iQuality keeps its previous value.
        if (tglQualityHigh.isOn)
        {
            globals.iQuality = 1;
        }
        if (tglQualityMedium.isOn)
        { 
            globals.iQuality = 2; 
        }
        if (tglQualityLow.isOn)
        {
            globals.iQuality = 3; 
        }

        if (globals.bQualityH264)
        {
            PlayerPrefs.SetInt("qualityh264", 1);
        }
        else
        {
            PlayerPrefs.SetInt("qualityh264", 0);
        }
        PlayerPrefs.SetInt("quality", globals.iQuality);
        PlayerPrefs.Save();

        // A change of codec or quality makes any downloaded media stale, so it is deleted. For
        // example, going from medium (2) to high (1) gives 2 != 1 and removes the files.
        if (iQualityH264 != PlayerPrefs.GetInt("qualityh264", 0) || iQuality != PlayerPrefs.GetInt("quality", 999))
        {
            globals.RemoveDownloadedMediaFiles();
        }

        // A change to the music setting also clears downloaded media, but only while H.265 is
        // active (qualityh264 is 0).
        if (iMusic != PlayerPrefs.GetInt("music", 999))
        {
            if (0 == PlayerPrefs.GetInt("qualityh264", 0))
            {
                globals.RemoveDownloadedMediaFiles();
            }
        }


        
        // Both panels are updated from the current toggles before the timing value is rebuilt.
        if (tglTimingOwn.isOn)
        {
            goOwnTimes.SetActive(true);
        }
        else
        {
            goOwnTimes.SetActive(false);
        }

        if (tglTimingOff.isOn)
        {
            goTimeScope.SetActive(false);
        }
        else
        {
            goTimeScope.SetActive(true);
        }

        // These checks run in order, so the last toggle that is on wins: Own beats Off, and Off
        // beats the fixed intervals. With none on, the previous value stays.
        if (tglTiming30.isOn)
        {
            globals.iSettingsTiming = 30; 
        }
        if (tglTiming45.isOn)
        {
            globals.iSettingsTiming = 45; 
        }
        if (tglTiming60.isOn)
        {
            globals.iSettingsTiming = 60; 
        }
        if (tglTiming75.isOn)
        {
            globals.iSettingsTiming = 75; 
        }
        if (tglTiming90.isOn)
        {
            globals.iSettingsTiming = 90; 
        }
        if (tglTiming120.isOn)
        {
            globals.iSettingsTiming = 120; 
        }
        if (tglTimingOff.isOn)
        {
            globals.iSettingsTiming = 0; 
        }
        if (tglTimingOwn.isOn)
        {
            globals.iSettingsTiming = 99999; 
        }

        // Only one base mode survives because each branch assigns instead of adding. The
        // precedence is body groups, then groups, then favourites. The sitting and standing flags
        // are then added on top of the base.
        globals.iRandomSettings = 0;

        if (tglRandomFav.isOn)
        {
            globals.iRandomSettings = Constants.RANDOM_FAVOURITES; 
        }
        if (tglRandomGroups.isOn)
        {
            globals.iRandomSettings = Constants.RANDOM_GROUPS; 
        }
        if (tglBodyGroups.isOn)
        {
             globals.iRandomSettings = Constants.RANDOM_BODY_GROUPS; 
        }

        if (tglRandomSitting.isOn)
        {
            globals.iRandomSettings = globals.iRandomSettings + Constants.RANDOM_SITTING;
        }

        if (tglRandomStanding.isOn)
        {
            globals.iRandomSettings = globals.iRandomSettings + Constants.RANDOM_STANDING;
        }


        // Each mask is rebuilt from zero. Adding distinct powers of two gives the same result as
        // OR, and SettingsLoad decodes the same bits. For example, Day2 and Day5 give 2+16=18.
        globals.iSettingsDayMask = 0;

        if (tglTimingDay1.isOn)
        {
            globals.iSettingsDayMask = globals.iSettingsDayMask + 1;
        }

        if (tglTimingDay2.isOn)
        {
            globals.iSettingsDayMask = globals.iSettingsDayMask + 2;
        }

        if (tglTimingDay3.isOn)
        {
            globals.iSettingsDayMask = globals.iSettingsDayMask + 4;
        }

        if (tglTimingDay4.isOn)
        {
            globals.iSettingsDayMask = globals.iSettingsDayMask + 8;
        }

        if (tglTimingDay5.isOn)
        {
            globals.iSettingsDayMask = globals.iSettingsDayMask + 16;
        }

        if (tglTimingDay6.isOn)
        {
            globals.iSettingsDayMask = globals.iSettingsDayMask + 32;
        }

        if (tglTimingDay7.isOn)
        {
            globals.iSettingsDayMask = globals.iSettingsDayMask + 64;
        }

        
        // The bit layout mirrors SettingsLoad: 1 is sit, 2 is stand, and 4 up to 1024 are groups 1
        // to 9.
        globals.iSettingsBodyGroups = 0;

        if (tglBodySit.isOn)
        {
            globals.iSettingsBodyGroups = globals.iSettingsBodyGroups + 1;
        }

        if (tglBodyStand.isOn)
        {
            globals.iSettingsBodyGroups = globals.iSettingsBodyGroups + 2;
        }

        if (tglBodyGroup1.isOn)
        {
            globals.iSettingsBodyGroups = globals.iSettingsBodyGroups + 4;
        }

        if (tglBodyGroup2.isOn)
        {
            globals.iSettingsBodyGroups = globals.iSettingsBodyGroups + 8;
        }

        if (tglBodyGroup3.isOn)
        {
            globals.iSettingsBodyGroups = globals.iSettingsBodyGroups + 16;
        }

        if (tglBodyGroup4.isOn)
        {
            globals.iSettingsBodyGroups = globals.iSettingsBodyGroups + 32;
        }

        if (tglBodyGroup5.isOn)
        {
            globals.iSettingsBodyGroups = globals.iSettingsBodyGroups + 64;
        }

        if (tglBodyGroup6.isOn)
        {
            globals.iSettingsBodyGroups = globals.iSettingsBodyGroups + 128;
        }

        if (tglBodyGroup7.isOn)
        {
            globals.iSettingsBodyGroups = globals.iSettingsBodyGroups + 256;
        }

        if (tglBodyGroup8.isOn)
        {
            globals.iSettingsBodyGroups = globals.iSettingsBodyGroups + 512;
        }

        if (tglBodyGroup9.isOn)
        {
            globals.iSettingsBodyGroups = globals.iSettingsBodyGroups + 1024;
        }


        // Sixteen group toggles build a mask of at most 65535.
        globals.iSettingsRandomGroups = 0;

        if (tglRandomGroup1.isOn)
        {
            globals.iSettingsRandomGroups = globals.iSettingsRandomGroups + 1;
        }
        if (tglRandomGroup2.isOn)
        {
             globals.iSettingsRandomGroups = globals.iSettingsRandomGroups + 2;
        }
        if (tglRandomGroup3.isOn)
        {
            globals.iSettingsRandomGroups = globals.iSettingsRandomGroups + 4;
        }
        if (tglRandomGroup4.isOn)
        {
            globals.iSettingsRandomGroups = globals.iSettingsRandomGroups + 8;
        }
        if (tglRandomGroup5.isOn)
        {
            globals.iSettingsRandomGroups = globals.iSettingsRandomGroups + 16;
        }
        if (tglRandomGroup6.isOn)
        {
            globals.iSettingsRandomGroups = globals.iSettingsRandomGroups + 32;
        }
        if (tglRandomGroup7.isOn)
        {
            globals.iSettingsRandomGroups = globals.iSettingsRandomGroups + 64;
        }
        if (tglRandomGroup8.isOn)
        {
            globals.iSettingsRandomGroups = globals.iSettingsRandomGroups + 128;
        }
        if (tglRandomGroup9.isOn)
        {
            globals.iSettingsRandomGroups = globals.iSettingsRandomGroups + 256;
        }
        if (tglRandomGroup10.isOn)
        {
            globals.iSettingsRandomGroups = globals.iSettingsRandomGroups + 512;
        }
        if (tglRandomGroup11.isOn)
        {
            globals.iSettingsRandomGroups = globals.iSettingsRandomGroups + 1024;
        }
        if (tglRandomGroup12.isOn)
        {
            globals.iSettingsRandomGroups = globals.iSettingsRandomGroups + 2048;
        }
        if (tglRandomGroup13.isOn)
        {
            globals.iSettingsRandomGroups = globals.iSettingsRandomGroups + 4096;
        }
        if (tglRandomGroup14.isOn)
        {
            globals.iSettingsRandomGroups = globals.iSettingsRandomGroups + 8192;
        }
        if (tglRandomGroup15.isOn)
        {
            globals.iSettingsRandomGroups = globals.iSettingsRandomGroups + 16384;
        }
        if (tglRandomGroup16.isOn)
        {
            globals.iSettingsRandomGroups = globals.iSettingsRandomGroups + 32768;
        }


        // One enable bit per custom time slot, up to 255 when all eight are on.
        globals.iSettingsTimingOwn = 0;

        if (tglTimingOwn1.isOn)
        {
            globals.iSettingsTimingOwn = globals.iSettingsTimingOwn + 1;
        }
        if (tglTimingOwn2.isOn)
        {
            globals.iSettingsTimingOwn = globals.iSettingsTimingOwn + 2;
        }
        if (tglTimingOwn3.isOn)
        {
            globals.iSettingsTimingOwn = globals.iSettingsTimingOwn + 4;
        }
        if (tglTimingOwn4.isOn)
        {
            globals.iSettingsTimingOwn = globals.iSettingsTimingOwn + 8;
        }
        if (tglTimingOwn5.isOn)
        {
            globals.iSettingsTimingOwn = globals.iSettingsTimingOwn + 16;
        }
        if (tglTimingOwn6.isOn)
        {
            globals.iSettingsTimingOwn = globals.iSettingsTimingOwn + 32;
        }
        if (tglTimingOwn7.isOn)
        {
            globals.iSettingsTimingOwn = globals.iSettingsTimingOwn + 64;
        }
        if (tglTimingOwn8.isOn)
        {
            globals.iSettingsTimingOwn = globals.iSettingsTimingOwn + 128;
        }


        // A slot's text is accepted only when the validator approves it. Otherwise globals keeps
        // the previous time, and the field still shows the rejected text until the next
        // SettingsLoad.
        if (objValidator.TimeValidate(txtTimingOwn1.text))
        {
            globals.sSettingsOwnTime1 = txtTimingOwn1.text;
        }
        if (objValidator.TimeValidate(txtTimingOwn2.text))
        {
            globals.sSettingsOwnTime2 = txtTimingOwn2.text;
        }
        if (objValidator.TimeValidate(txtTimingOwn3.text))
        {
            globals.sSettingsOwnTime3 = txtTimingOwn3.text;
        }
        if (objValidator.TimeValidate(txtTimingOwn4.text))
        {
            globals.sSettingsOwnTime4 = txtTimingOwn4.text;
        }
        if (objValidator.TimeValidate(txtTimingOwn5.text))
        {
            globals.sSettingsOwnTime5 = txtTimingOwn5.text;
        }
        if (objValidator.TimeValidate(txtTimingOwn6.text))
        {
            globals.sSettingsOwnTime6 = txtTimingOwn6.text;
        }
        if (objValidator.TimeValidate(txtTimingOwn7.text))
        {
            globals.sSettingsOwnTime7 = txtTimingOwn7.text;
        }
        if (objValidator.TimeValidate(txtTimingOwn8.text))
        {
            globals.sSettingsOwnTime8 = txtTimingOwn8.text;
        }


        if (objValidator.TimeValidate(txtTimingBegin.text))
        {
            globals.sSettingsTimingBegin = txtTimingBegin.text;      
        }

        if (objValidator.TimeValidate(txtTimingEnd.text))
        {
            globals.sSettingsTimingEnd = txtTimingEnd.text;
        }

        // The last toggle that is on wins. If none is on, the previous sound code stays.
        if (tglNotificationMute.isOn)
        {
            globals.iNotificationSound = 0;
        }

        if (tglNotificationDefault.isOn)
        {
            globals.iNotificationSound = 1;
        }

        if (tglNotificationWaves.isOn)
        {
            globals.iNotificationSound = 2;
        }

        if (tglNotificationBirds.isOn)
        {
            globals.iNotificationSound = 3;
        }

        if (tglNotificationWhistle.isOn)
        {
            globals.iNotificationSound = 4;
        }

        // Inverted again: the "on" toggle stores 0, and anything else stores 1.
        if (tglMeetingOn.isOn)
        {
            globals.iMeeting = 0;
        }
        else
        {
            globals.iMeeting = 1;
        }


        // Rechecks the licence field, since the user may have typed a new code in the same edit.
        LicValidate();

        globals.initRandomPool();
        // Incremented on every accepted change, presumably so that other code can tell the
        // randomisation inputs changed.
        globals.iRandomize = globals.iRandomize + 1;
        
        // SettingsChange does not save the globals itself. It only raises this flag, and Update
        // holds back any pending reload while the flag is set.
        globals.bSettingsNeedSave = true;
    }

    /// <summary>
    /// The language the screen was last shown for. Update compares it with
    /// globals.iSettingsLanguage.
    /// </summary>
    private int iVisibleLanguage;

    /// <summary>
    /// Records the current language as the one shown.
    /// </summary>
    public void ShowLanguage()
    {
        iVisibleLanguage = globals.iSettingsLanguage;
    }
    /// <summary>
    /// Language choice made from the start flow. Choosing a different language clears downloaded
    /// media whatever the codec, and then moves to program state 2 or 1 depending on whether the
    /// licence is OK.
    /// </summary>
    public void SelectLanguage(int iLanguage)
    {
        if (globals.iSettingsLanguage != iLanguage)
        {
            globals.RemoveDownloadedMediaFiles();
        }
        globals.iSettingsLanguage = iLanguage;      

        // With a valid licence the stored code is restored into the field and state 2 is entered,
        // which enables SettingsChange.
        if (true == globals.bLicOk)
        {
            txtLic.text = globals.sSettingsLicCode;
            globals.iProgramState = 2;
        }
        else
        {
            globals.iProgramState = 1; 
        }

        // Marks the settings for saving unless iFirstTime equals 1.
        if (1 != globals.iFirstTime)
        {
            globals.bSettingsNeedSave = true;
        }
    }

    /// <summary>
    /// Language choice made from the settings screen. It is ignored during SettingsLoad, and it
    /// clears media only when the language really changes and H.265 is active.
    /// </summary>
    public void SelectLanguage2(int iLanguage)
    {
        if (true == globals.bSaveDisable){ return; }

        if (globals.iSettingsLanguage != iLanguage)
        {
           if (0 == PlayerPrefs.GetInt("qualityh264", 0))
           {
              globals.RemoveDownloadedMediaFiles();
           }
        }

        globals.iSettingsLanguage = iLanguage; 

        globals.bSettingsNeedSave = true;
    }


    /// <summary>
    /// The language that LicValidate last ran for. It starts at 0, so the first Update with a
    /// nonzero language triggers a revalidation.
    /// </summary>
    private int iSettingsLanguagePrev;

    /// <summary>
    /// Makes the licence field non-interactable. Nothing in this class turns it back on.
    /// </summary>
    public void LicFieldDisable()
    {
        txtLic.interactable = false;
    }


    /// <summary>
    /// OnEnable runs before Start, so goNotificationSound has already been mapped by setGuiMappings
    /// when it is hidden here. The HR mode is read from PlayerPrefs, with 0 when the key is
    /// missing.
    /// </summary>
    void Start()
    {   
        goNotificationSound.SetActive(false);
        globals.iHrMode = PlayerPrefs.GetInt("mode_hr", 0);
    }

    /// <summary>
    /// The order is required: the mappings must exist before SettingsLoad touches the private
    /// control fields. Because this runs on every enable, the screen reloads each time it is shown.
    /// </summary>
    void OnEnable()
    {
        setGuiMappings();
        SettingsLoad();
    }

    // Update is called once per frame
    void Update()
    {
        // When the language changes, the licence is validated again so its status text is rebuilt
        // through parser.Txt in the new language.
        if (iSettingsLanguagePrev != globals.iSettingsLanguage)
        {
            LicValidate();
            iSettingsLanguagePrev = globals.iSettingsLanguage;
        }


        if (iVisibleLanguage != globals.iSettingsLanguage)
        {
            ShowLanguage();
        }

        // A reload requested elsewhere is held back while a save is pending, so unsaved edits are
        // not overwritten by older values.
        if ((globals.bSettingsNeedLoad)&&(!globals.bSettingsNeedSave))
        {
            SettingsLoad();
            globals.bSettingsNeedLoad = false;
        }


        // The favourites mode needs at least three favourites. Below that count it is forced off
        // every frame.
        if (globals.iFavCount >= 3)
        {
            tglRandomFav.interactable = true;
            tglRandomFavTooltip.SetActive(false);
        }
        else
        {
            tglRandomFav.interactable = false;
            tglRandomFav.isOn = false;
            tglRandomFavTooltip.SetActive(true);
        }

        // Once one of the three modes is on, switching off is no longer allowed in the group. From
        // then on the group always keeps one of its toggles on. Nothing here sets allowSwitchOff
        // back to true.
        if (true == tab3.allowSwitchOff)
        {
            if ((true == tglRandomGroups.isOn)||(true == tglRandomFav.isOn)||(true == tglBodyGroups.isOn))
            {
                tab3.allowSwitchOff = false;
            }
        }
    }


    /// <summary>
    /// Coroutine that asks the server to delete the account for the given e-mail. On the reply
    /// "rc:1" it hides the dialog, removes all local files, clears PlayerPrefs, sets bSilentQuit
    /// and quits. Any other reply or a failed request leaves the app running and shows the error
    /// text.
    /// </summary>
    IEnumerator DeleteAccountTask(string sEmail)
    {
        string sVerification = "";
        string sError = "";
        
        // The verification token is the lower-case MD5 of the e-mail followed by a fixed suffix.
        // The server can check the token without a password being sent. The e-mail is URL-escaped
        // for the path, but the hash uses the raw text.
        sVerification = globals.Md5Sum(sEmail+"YOUR_DELETE_ACCOUNT_SALT").ToLower();
        string uri = "https://admin.service.example/delete_account/" + UnityWebRequest.EscapeURL(sEmail) + "/" + sVerification;
        
        Debug.Log("DeleteAccountTask request");

        UnityWebRequest www =  UnityWebRequest.Get(uri);
        // The timeout is in seconds. When it runs out, the request ends as a network error and
        // takes the error branch.
        www.timeout = 5; 
        yield return www.Send();
 
        if (www.isNetworkError || www.isHttpError) 
        {
            Debug.LogError(www.error);
            txtDeleteAccountError.text = www.error;
        }
        else 
        {
            Debug.Log(www.downloadHandler.text);
            sError = www.downloadHandler.text;
            
            // Success is recognised only by an exact match of the body text. Extra whitespace or
            // any other text counts as a failure.
            if ("rc:1" == sError)
            {
                goDeleteAccount.SetActive(false);
            }
            else
            {
                // The request is disposed before the early yield break, because the Dispose at the
                // end is not reached on this path.
                txtDeleteAccountError.text = sError;
                www.Dispose();
                yield break;
            }

            // Local cleanup runs only after the server confirms. PlayerPrefs.DeleteAll also
            // removes the HR mode and the quality keys, so a later launch is treated as a first
            // run.
            globals.RemoveAllFiles();
            PlayerPrefs.DeleteAll();
            globals.bSilentQuit = true;
            Application.Quit();
        }
        www.Dispose();
    }

    /// <summary>
    /// The address is trimmed first so that stray spaces do not change the hash or the URL.
    /// </summary>
    public void DeleteAccount()
    {
        StartCoroutine(DeleteAccountTask(txtEmail.text.Trim()));
    }


    /// <summary>
    /// Opens the confirm dialog with an empty error line. The request starts only from
    /// DeleteAccount.
    /// </summary>
    public void DeleteAccountAsk()
    {
        txtDeleteAccountError.text = "";
        Debug.Log("DeleteAccountAsk click");
        goDeleteAccount.SetActive(true);
    }
    /// <summary>
    /// Only hides the dialog. No request is sent.
    /// </summary>
    public void DeleteAccountCancel()
    {
        Debug.Log("DeleteAccountCancel click");
        goDeleteAccount.SetActive(false);
    }

#region GuiMappings
        /// <summary>
        /// Fills every private control field from either its mob_ or std_ twin, and sets the
        /// matching version label. OnEnable calls it before each SettingsLoad.
        /// </summary>
        private void setGuiMappings()
        {
            // iControl is fixed at 1, so every branch below takes the std_ field. The mob_ fields
            // are read only if this value is 0.
            int iControl = 1;

            if (0 == iControl)
            {
                goNotificationSound = mob_goNotificationSound;
            }
            else
            {
                goNotificationSound = std_goNotificationSound;
            }

            if (iControl == 0)
            {
                tglDarkmodeOff = mob_tglDarkmodeOff;
            }
            else
            {
                tglDarkmodeOff = std_tglDarkmodeOff;
            }
            
            if (iControl == 0)
            {
                tglDarkmodeOn = mob_tglDarkmodeOn;
            }
            else
            {
                tglDarkmodeOn = std_tglDarkmodeOn;
            }

            if (iControl == 0)
            {
                tglMusicOn = mob_tglMusicOn;
            }
            else
            {
                tglMusicOn = std_tglMusicOn;
            }

            if (iControl == 0)
            {
                tglMusicOff = mob_tglMusicOff;
            }
            else
            {
                tglMusicOff = std_tglMusicOff;
            }

            if (iControl == 0)
            {
                tglQualityH264 = mob_tglQualityH264;
            }
            else
            {
                tglQualityH264 = std_tglQualityH264;
            }

            if (iControl == 0)
            {
                tglQualityH265 = mob_tglQualityH265;
            }
            else
            {
                tglQualityH265 = std_tglQualityH265;
            }

            if (iControl == 0)
            {
                goQuality = mob_goQuality;
            }
            else
            {
                goQuality = std_goQuality;
            }

            if (iControl == 0)
            {
                tglQualityHigh = mob_tglQualityHigh;
            }
            else
            {
                tglQualityHigh = std_tglQualityHigh;
            }

            if (iControl == 0)
            {
                tglQualityMedium = mob_tglQualityMedium;
            }
            else
            {
                tglQualityMedium = std_tglQualityMedium;
            }

            if (iControl == 0)
            {
                tglQualityLow = mob_tglQualityLow;
            }
            else
            {
                tglQualityLow = std_tglQualityLow;
            }

            if (iControl == 0)
            {
                tglTiming30 = mob_tglTiming30;
            }
            else
            {
                tglTiming30 = std_tglTiming30;
            }
            
            if (iControl == 0)
            {
                tglTiming45 = mob_tglTiming45;
            }
            else
            {
                tglTiming45 = std_tglTiming45;
            }
            
            if (iControl == 0)
            {
                tglTiming60 = mob_tglTiming60;
            }
            else
            {
                tglTiming60 = std_tglTiming60;
            }
            
            if (iControl == 0)
            {
                tglTiming75 = mob_tglTiming75;
            }
            else
            {
                tglTiming75 = std_tglTiming75;
            }
            
            if (iControl == 0)
            {
                tglTiming90 = mob_tglTiming90;
            }
            else
            {
                tglTiming90 = std_tglTiming90;
            }
            
            if (iControl == 0)
            {
                tglTiming120 = mob_tglTiming120;
            }
            else
            {
                tglTiming120 = std_tglTiming120;
            }
            
            if (iControl == 0)
            {
                tglTimingOwn = mob_tglTimingOwn;
            }
            else
            {
                tglTimingOwn = std_tglTimingOwn;
            }
            
            if (iControl == 0)
            {
                tglTimingOff = mob_tglTimingOff;
            }
            else
            {
                tglTimingOff = std_tglTimingOff;
            }
            
            if (iControl == 0)
            {
                tglTimingOwn1 = mob_tglTimingOwn1;
            }
            else
            {
                tglTimingOwn1 = std_tglTimingOwn1;
            }

            if (iControl == 0)
            {
                tglTimingOwn2 = mob_tglTimingOwn2;
            }
            else
            {
                tglTimingOwn2 = std_tglTimingOwn2;
            }

            if (iControl == 0)
            {
                tglTimingOwn3 = mob_tglTimingOwn3;
            }
            else
            {
                tglTimingOwn3 = std_tglTimingOwn3;
            }

            if (iControl == 0)
            {
                tglTimingOwn4 = mob_tglTimingOwn4;
            }
            else
            {
                tglTimingOwn4 = std_tglTimingOwn4;
            }

            if (iControl == 0)
            {
                tglTimingOwn5 = mob_tglTimingOwn5;
            }
            else
            {
                tglTimingOwn5 = std_tglTimingOwn5;
            }

            if (iControl == 0)
            {
                tglTimingOwn6 = mob_tglTimingOwn6;
            }
            else
            {
                tglTimingOwn6 = std_tglTimingOwn6;
            }

            if (iControl == 0)
            {
                tglTimingOwn7 = mob_tglTimingOwn7;
            }
            else
            {
                tglTimingOwn7 = std_tglTimingOwn7;
            }

            if (iControl == 0)
            {
                tglTimingOwn8 = mob_tglTimingOwn8;
            }
            else
            {
                tglTimingOwn8 = std_tglTimingOwn8;
            }

            if (iControl == 0)
            {
                tglTimingDay1 = mob_tglTimingDay1;
            }
            else
            {
                tglTimingDay1 = std_tglTimingDay1;
            }

            if (iControl == 0)
            {
                tglTimingDay2 = mob_tglTimingDay2;
            }
            else
            {
                tglTimingDay2 = std_tglTimingDay2;
            }

            if (iControl == 0)
            {
                tglTimingDay3 = mob_tglTimingDay3;
            }
            else
            {
                tglTimingDay3 = std_tglTimingDay3;
            }

            if (iControl == 0)
            {
                tglTimingDay4 = mob_tglTimingDay4;
            }
            else
            {
                tglTimingDay4 = std_tglTimingDay4;
            }

            if (iControl == 0)
            {
                tglTimingDay5 = mob_tglTimingDay5;
            }
            else
            {
                tglTimingDay5 = std_tglTimingDay5;
            }

            if (iControl == 0)
            {
                tglTimingDay6 = mob_tglTimingDay6;
            }
            else
            {
                tglTimingDay6 = std_tglTimingDay6;
            }

            if (iControl == 0)
            {
                tglTimingDay7 = mob_tglTimingDay7;
            }
            else
            {
                tglTimingDay7 = std_tglTimingDay7;
            }

            if (iControl == 0)
            {
                txtTimingOwn1 = mob_txtTimingOwn1;
            }
            else
            {
                txtTimingOwn1 = std_txtTimingOwn1;
            }

            if (iControl == 0)
            {
                txtTimingOwn2 = mob_txtTimingOwn2;
            }
            else
            {
                txtTimingOwn2 = std_txtTimingOwn2;
            }

            if (iControl == 0)
            {
                txtTimingOwn3 = mob_txtTimingOwn3;
            }
            else
            {
                txtTimingOwn3 = std_txtTimingOwn3;
            }

            if (iControl == 0)
            {
                txtTimingOwn4 = mob_txtTimingOwn4;
            }
            else
            {
                txtTimingOwn4 = std_txtTimingOwn4;
            }

            if (iControl == 0)
            {
                txtTimingOwn5 = mob_txtTimingOwn5;
            }
            else
            {
                txtTimingOwn5 = std_txtTimingOwn5;
            }

            if (iControl == 0)
            {
                txtTimingOwn6 = mob_txtTimingOwn6;
            }
            else
            {
                txtTimingOwn6 = std_txtTimingOwn6;
            }

            if (iControl == 0)
            {
                txtTimingOwn7 = mob_txtTimingOwn7;
            }
            else
            {
                txtTimingOwn7 = std_txtTimingOwn7;
            }

            if (iControl == 0)
            {
                txtTimingOwn8 = mob_txtTimingOwn8;
            }
            else
            {
                txtTimingOwn8 = std_txtTimingOwn8;
            }

            if (iControl == 0)
            {
                txtTimingBegin = mob_txtTimingBegin;
            }
            else
            {
                txtTimingBegin = std_txtTimingBegin;
            }

            if (iControl == 0)
            {
                txtTimingEnd = mob_txtTimingEnd;
            }
            else
            {
                txtTimingEnd = std_txtTimingEnd;
            }

            if (iControl == 0)
            {
                tglBodyGroups = mob_tglBodyGroups;
            }
            else
            {
                tglBodyGroups = std_tglBodyGroups;
            }

            if (iControl == 0)
            {
                tglRandomGroups = mob_tglRandomGroups;
            }
            else
            {
                tglRandomGroups = std_tglRandomGroups;
            }

            if (iControl == 0)
            {
                tglRandomFav = mob_tglRandomFav;
            }
            else
            {
                tglRandomFav = std_tglRandomFav;
            }

            if (iControl == 0)
            {
                tglRandomFavTooltip = mob_tglRandomFavTooltip;
            }
            else
            {
                tglRandomFavTooltip = std_tglRandomFavTooltip;
            }

            if (iControl == 0)
            {
                tab3 = mob_tab3;
            }
            else
            {
                tab3 = std_tab3;
            }
            
            if (iControl == 0)
            {
                tglRandomSitting = mob_tglRandomSitting;
            }
            else
            {
                tglRandomSitting = std_tglRandomSitting;
            }
            
            if (iControl == 0)
            {
                tglRandomStanding = mob_tglRandomStanding;
            }
            else
            {
                tglRandomStanding = std_tglRandomStanding;
            }

            if (iControl == 0)
            {
                tglRandomGroup1 = mob_tglRandomGroup1;
            }
            else
            {
                tglRandomGroup1 = std_tglRandomGroup1;
            }

            if (iControl == 0)
            {
                tglRandomGroup2 = mob_tglRandomGroup2;
            }
            else
            {
                tglRandomGroup2 = std_tglRandomGroup2;
            }

            if (iControl == 0)
            {
                tglRandomGroup3 = mob_tglRandomGroup3;
            }
            else
            {
                tglRandomGroup3 = std_tglRandomGroup3;
            }

            if (iControl == 0)
            {
                tglRandomGroup4 = mob_tglRandomGroup4;
            }
            else
            {
                tglRandomGroup4 = std_tglRandomGroup4;
            }

            if (iControl == 0)
            {
                tglRandomGroup5 = mob_tglRandomGroup5;
            }
            else
            {
                tglRandomGroup5 = std_tglRandomGroup5;
            }

            if (iControl == 0)
            {
                tglRandomGroup6 = mob_tglRandomGroup6;
            }
            else
            {
                tglRandomGroup6 = std_tglRandomGroup6;
            }

            if (iControl == 0)
            {
                tglRandomGroup7 = mob_tglRandomGroup7;
            }
            else
            {
                tglRandomGroup7 = std_tglRandomGroup7;
            }

            if (iControl == 0)
            {
                tglRandomGroup8 = mob_tglRandomGroup8;
            }
            else
            {
                tglRandomGroup8 = std_tglRandomGroup8;
            }

            if (iControl == 0)
            {
                tglRandomGroup9 = mob_tglRandomGroup9;
            }
            else
            {
                tglRandomGroup9 = std_tglRandomGroup9;
            }

            if (iControl == 0)
            {
                tglRandomGroup10 = mob_tglRandomGroup10;
            }
            else
            {
                tglRandomGroup10 = std_tglRandomGroup10;
            }

            if (iControl == 0)
            {
                tglRandomGroup11 = mob_tglRandomGroup11;
            }
            else
            {
                tglRandomGroup11 = std_tglRandomGroup11;
            }

            if (iControl == 0)
            {
                tglRandomGroup12 = mob_tglRandomGroup12;
            }
            else
            {
                tglRandomGroup12 = std_tglRandomGroup12;
            }

            if (iControl == 0)
            {
                tglRandomGroup13 = mob_tglRandomGroup13;
            }
            else
            {
                tglRandomGroup13 = std_tglRandomGroup13;
            }

            if (iControl == 0)
            {
                tglRandomGroup14 = mob_tglRandomGroup14;
            }
            else
            {
                tglRandomGroup14 = std_tglRandomGroup14;
            }

            if (iControl == 0)
            {
                tglRandomGroup15 = mob_tglRandomGroup15;
            }
            else
            {
                tglRandomGroup15 = std_tglRandomGroup15;
            }

            if (iControl == 0)
            {
                tglRandomGroup16 = mob_tglRandomGroup16;
            }
            else
            {
                tglRandomGroup16 = std_tglRandomGroup16;
            }

            if (iControl == 0)
            {
                tglBodySit = mob_tglBodySit;
            }
            else
            {
                tglBodySit = std_tglBodySit;
            }
            
            if (iControl == 0)
            {
                tglBodyStand = mob_tglBodyStand;
            }
            else
            {
                tglBodyStand = std_tglBodyStand;
            }

            if (iControl == 0)
            {
                tglBodyGroup1 = mob_tglBodyGroup1;
            }
            else
            {
                tglBodyGroup1 = std_tglBodyGroup1;
            }

            if (iControl == 0)
            {
                tglBodyGroup2 = mob_tglBodyGroup2;
            }
            else
            {
                tglBodyGroup2 = std_tglBodyGroup2;
            }

            if (iControl == 0)
            {
                tglBodyGroup3 = mob_tglBodyGroup3;
            }
            else
            {
                tglBodyGroup3 = std_tglBodyGroup3;
            }

            if (iControl == 0)
            {
                tglBodyGroup4 = mob_tglBodyGroup4;
            }
            else
            {
                tglBodyGroup4 = std_tglBodyGroup4;
            }

            if (iControl == 0)
            {
                tglBodyGroup5 = mob_tglBodyGroup5;
            }
            else
            {
                tglBodyGroup5 = std_tglBodyGroup5;
            }

            if (iControl == 0)
            {
                tglBodyGroup6 = mob_tglBodyGroup6;
            }
            else
            {
                tglBodyGroup6 = std_tglBodyGroup6;
            }

            if (iControl == 0)
            {
                tglBodyGroup7 = mob_tglBodyGroup7;
            }
            else
            {
                tglBodyGroup7 = std_tglBodyGroup7;
            }

            if (iControl == 0)
            {
                tglBodyGroup8 = mob_tglBodyGroup8;
            }
            else
            {
                tglBodyGroup8 = std_tglBodyGroup8;
            }

            if (iControl == 0)
            {
                tglBodyGroup9 = mob_tglBodyGroup9;
            }
            else
            {
                tglBodyGroup9 = std_tglBodyGroup9;
            }

            if (iControl == 0)
            {
                tglNotificationWaves = mob_tglNotificationWaves;
            }
            else
            {
                tglNotificationWaves = std_tglNotificationWaves;
            }

            if (iControl == 0)
            {
                tglNotificationBirds = mob_tglNotificationBirds;
            }
            else
            {
                tglNotificationBirds = std_tglNotificationBirds;
            }

            if (iControl == 0)
            {
                tglNotificationWhistle = mob_tglNotificationWhistle;
            }
            else
            {
                tglNotificationWhistle = std_tglNotificationWhistle;
            }

            if (iControl == 0)
            {
                tglNotificationDefault = mob_tglNotificationDefault;
            }
            else
            {
                tglNotificationDefault = std_tglNotificationDefault;
            }

            if (iControl == 0)
            {
                tglNotificationMute = mob_tglNotificationMute;
            }
            else
            {
                tglNotificationMute = std_tglNotificationMute;
            }

            if (iControl == 0)
            {
                goEmail = mob_goEmail;
            }
            else
            {
                goEmail = std_goEmail;
            }

            if (iControl == 0)
            {
                txtLic = mob_txtLic;
            }
            else
            {
                txtLic = std_txtLic;
            }

            if (iControl == 0)
            {
                txtLicValid = mob_txtLicValid;
            }
            else
            {
                txtLicValid = std_txtLicValid;
            }

            if (iControl == 0)
            {
                goOwnTimes = mob_goOwnTimes;
            }
            else
            {
                goOwnTimes = std_goOwnTimes;
            }

            if (iControl == 0)
            {
                goTimeScope = mob_goTimeScope;
            }
            else
            {
                goTimeScope = std_goTimeScope;
            }

            if (iControl == 0)
            {
                goGroups = mob_goGroups;
            }
            else
            {
                goGroups = std_goGroups;
            }

            if (iControl == 0)
            {
                goMeeting = mob_goMeeting;
            }
            else
            {
                goMeeting = std_goMeeting;
            }

            if (iControl == 0)
            {
                tglMeetingOn = mob_tglMeetingOn;
            }
            else
            {
                tglMeetingOn = std_tglMeetingOn;
            }

            if (iControl == 0)
            {
                tglMeetingOff = mob_tglMeetingOff;
            }
            else
            {
                tglMeetingOff = std_tglMeetingOff;
            }

            if (iControl == 0)
            {
                txtEmail = mob_txtEmail;
            }
            else
            {
                txtEmail = std_txtEmail;
            }

            // The version label is written here instead of being mapped, so only the selected
            // label gets text. Its format is "V." followed by Application.version.
            if (iControl == 0)
            {
                mod_labVersion.text = "V." + Application.version;
            }
            else
            {
                std_labVersion.text = "V." + Application.version;
            }

            if (iControl == 0)
            {
                goDeleteAccount = mob_goDeleteAccount;
            }
            else
            {
                goDeleteAccount = std_goDeleteAccount;
            }

        }
#endregion
}
