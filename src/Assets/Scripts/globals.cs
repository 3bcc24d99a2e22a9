using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

/**
 * @brief Program state shared by all scripts, the saved settings and the exercise catalogue
 *
 */
public class globals : MonoBehaviour
{
	// program state
	public static int iProgramState = 0;
	public static int iProgramStateLast = 0;
	public static bool bInitReady = false;
	public static bool bHelp = false;
	public static bool bSilentQuit = false;
	public static float currCountdownValue = 600;
	public static int iNotifyCount = 0;
	public static int iRandomize = 0;
	public static string sMessageBoxMessage = "";
	public static string sDataPath = "";
	public static bool bGuiSmallScreen = false;
	public static DeviceOrientation Orientation = DeviceOrientation.LandscapeLeft;

	// licence
	public static bool bLicOk = false;
	public static DateTime dtLicenceValid = new DateTime();
	public static bool bPersonalLicencing = true;
	public static bool bActivationEmail = true;
	public static bool bStandalone = false;
	public static bool bValidSubscription = false;
	public static bool bSubscriptionTrial = false;
	public static int iHrMode = 0;
	public static string sDepartment = "";
	public static string sDepartments = "";
	public static bool bInitDepartments = false;
	public static bool bFirstQueryDone = false;

	// settings
	public static int iFirstTime = 1;
	public static bool bSettingsLoaded = false;
	public static bool bSettingsNeedLoad = false;
	public static bool bSettingsNeedSave = false;
	public static bool bSaveDisable = false;
	public static int iSettingsLanguage = 2;
	public static string sSettingsLicCode = "";
	public static int iSettingsTiming = 60;
	public static int iRandomSettings = Constants.RANDOM_GROUPS;
	public static int iSettingsDayMask = 31;
	public static int iSettingsBodyGroups = 0;
	public static int iSettingsRandomGroups = 0xFFFF;
	public static int iSettingsTimingOwn = 1;
	public static string sSettingsOwnTime1 = "09.00";
	public static string sSettingsOwnTime2 = "10.00";
	public static string sSettingsOwnTime3 = "11.00";
	public static string sSettingsOwnTime4 = "12.00";
	public static string sSettingsOwnTime5 = "13.00";
	public static string sSettingsOwnTime6 = "14.00";
	public static string sSettingsOwnTime7 = "15.00";
	public static string sSettingsOwnTime8 = "16.00";
	public static string sSettingsTimingBegin = "08.00";
	public static string sSettingsTimingEnd = "16.00";
	public static int iNotificationSound = 1;
	public static int iMeeting = 0;
	public static int iVolume = 1000;
	public static bool bMusic = true;
	public static bool bDarkmode = false;
	public static bool bQualityH264 = false;
	public static int iQuality = 2;

	// exercises, favourites, downloads and player
	public static string[] sNames;
	public static int[] iFavourites = new int[50];
	public static int iFavCount = 0;
	public static int iFavouritechange = 0;
	public static bool bFavouritesView = false;
	public static List<int> iRandomPool = new List<int>();
	public static int iSelectedVideo = 0;
	public static int iDownloadStatus = 1;
	public static int iDownloadProgress = 0;
	public static bool bDownloadAll = false;
	public static bool bVideoPrepared = false;
	public static bool bMute = false;

	void Awake()
	{
		SettingsRead();
	}

	void Update()
	{
		if (bSettingsNeedSave)
		{
			SettingsSave();
			bSettingsNeedSave = false;
		}
	}

	/**
	 * @brief Read the saved settings, first time when nothing has been saved yet
	 *
	 */
	static void SettingsRead()
	{
		if (0 == PlayerPrefs.GetInt("language", 0))
		{
			iFirstTime = 1;
			return;
		}
		iFirstTime = 0;
		iSettingsLanguage = PlayerPrefs.GetInt("language");
		sSettingsLicCode = PlayerPrefs.GetString("lic");
		iSettingsTiming = PlayerPrefs.GetInt("timing");
		iRandomSettings = PlayerPrefs.GetInt("random");
		iSettingsDayMask = PlayerPrefs.GetInt("daymask");
		iSettingsBodyGroups = PlayerPrefs.GetInt("bodygroups");
		iSettingsRandomGroups = PlayerPrefs.GetInt("randomgroups");
		iSettingsTimingOwn = PlayerPrefs.GetInt("owntimes");
		sSettingsOwnTime1 = PlayerPrefs.GetString("owntime1");
		sSettingsOwnTime2 = PlayerPrefs.GetString("owntime2");
		sSettingsOwnTime3 = PlayerPrefs.GetString("owntime3");
		sSettingsOwnTime4 = PlayerPrefs.GetString("owntime4");
		sSettingsOwnTime5 = PlayerPrefs.GetString("owntime5");
		sSettingsOwnTime6 = PlayerPrefs.GetString("owntime6");
		sSettingsOwnTime7 = PlayerPrefs.GetString("owntime7");
		sSettingsOwnTime8 = PlayerPrefs.GetString("owntime8");
		sSettingsTimingBegin = PlayerPrefs.GetString("begin");
		sSettingsTimingEnd = PlayerPrefs.GetString("end");
		iNotificationSound = PlayerPrefs.GetInt("notification");
		iMeeting = PlayerPrefs.GetInt("meeting");
		iVolume = PlayerPrefs.GetInt("volume");
		iFavCount = 0;
		foreach (string sEx in PlayerPrefs.GetString("favourites").Split(',', StringSplitOptions.RemoveEmptyEntries))
		{
			iFavourites[iFavCount++] = int.Parse(sEx);
		}
	}

	static void SettingsSave()
	{
		PlayerPrefs.SetInt("language", iSettingsLanguage);
		PlayerPrefs.SetString("lic", sSettingsLicCode);
		PlayerPrefs.SetInt("timing", iSettingsTiming);
		PlayerPrefs.SetInt("random", iRandomSettings);
		PlayerPrefs.SetInt("daymask", iSettingsDayMask);
		PlayerPrefs.SetInt("bodygroups", iSettingsBodyGroups);
		PlayerPrefs.SetInt("randomgroups", iSettingsRandomGroups);
		PlayerPrefs.SetInt("owntimes", iSettingsTimingOwn);
		PlayerPrefs.SetString("owntime1", sSettingsOwnTime1);
		PlayerPrefs.SetString("owntime2", sSettingsOwnTime2);
		PlayerPrefs.SetString("owntime3", sSettingsOwnTime3);
		PlayerPrefs.SetString("owntime4", sSettingsOwnTime4);
		PlayerPrefs.SetString("owntime5", sSettingsOwnTime5);
		PlayerPrefs.SetString("owntime6", sSettingsOwnTime6);
		PlayerPrefs.SetString("owntime7", sSettingsOwnTime7);
		PlayerPrefs.SetString("owntime8", sSettingsOwnTime8);
		PlayerPrefs.SetString("begin", sSettingsTimingBegin);
		PlayerPrefs.SetString("end", sSettingsTimingEnd);
		PlayerPrefs.SetInt("notification", iNotificationSound);
		PlayerPrefs.SetInt("meeting", iMeeting);
		PlayerPrefs.SetInt("volume", iVolume);
		PlayerPrefs.SetString("favourites", string.Join(",", new ArraySegment<int>(iFavourites, 0, iFavCount)));
		PlayerPrefs.Save();
	}

	public static void SetDataPath()
	{
		sDataPath = Application.persistentDataPath;
	}

	public static void RemoveDownloadedMediaFiles()
	{
		foreach (string sFile in Directory.GetFiles(sDataPath, "*.mp4"))
		{
			File.Delete(sFile);
		}
	}

	public static void RemoveAllFiles()
	{
		foreach (string sFile in Directory.GetFiles(sDataPath))
		{
			File.Delete(sFile);
		}
	}

	public static void ExitTimerReset()
	{
		currCountdownValue = 600;
	}

	public static string Md5Sum(string strToEncrypt)
	{
		UTF8Encoding ByteConverter = new UTF8Encoding();
		byte[] InputLicStringBytes = ByteConverter.GetBytes(strToEncrypt);
		MD5CryptoServiceProvider Md5CSP = new MD5CryptoServiceProvider();
		byte[] HashedBytes = Md5CSP.ComputeHash(InputLicStringBytes);
		string InputLicString = "";
		for (int i=0; i < HashedBytes.Length; i++)
		{
			InputLicString += Convert.ToString(HashedBytes[i], 16).PadLeft(2, '0');
		}
		InputLicString = InputLicString.PadLeft(32, '0');
		return InputLicString.ToUpper();
	}

	/**
	 * @brief Licence key: 20 control characters, 5 for the day number of expiry, 5 for the check
	 *
	 */
	public static DateTime LicenceValidate(string sLic)
	{
		if (30 != sLic.Length)
		{
			return default(DateTime);
		}
		string sControl = sLic.Substring(0, 20);
		string sDays = sLic.Substring(20, 5);
		if (sLic.Substring(25, 5) != Md5Sum(sControl + sDays + "LICENSE_SALT_PLACEHOLDER").Substring(0, 5))
		{
			return default(DateTime);
		}
		return FromUnixTime(Convert.ToInt64(sDays) * 86400);
	}

	public static DateTime FromUnixTime(long lSeconds)
	{
		return DateTimeOffset.FromUnixTimeSeconds(lSeconds).UtcDateTime;
	}

	public static int GetEpoch()
	{
		return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
	}

	public static bool IsEmail(string sEmail)
	{
		return Regex.IsMatch(sEmail, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
	}

	/**
	 * @brief Exercise at position iPos (from 1) of a group: the named exercises g*100+k in order, then 1999 (download all), then 0
	 *
	 */
	public static int GetExNumberSub(int iGroup, int iPos)
	{
		int iCount = 0;
		for (int iEx = iGroup * 100 + 1; iEx < iGroup * 100 + 100 && null != sNames; iEx++)
		{
			if (null != sNames[iEx] && ++iCount == iPos)
			{
				return iEx;
			}
		}
		return (iCount + 1 == iPos) ? 1999 : 0;
	}

	public static bool CheckReleaseSchedule(int iEx)
	{
		return true;	// no release dates are known: every exercise is out
	}

	/**
	 * @brief Exercises the break's random choice draws from: the favourites, or the exercises of the selected groups
	 *
	 */
	public static void initRandomPool()
	{
		iRandomPool.Clear();
		if ((iRandomSettings & Constants.RANDOM_FAVOURITES) > 0)
		{
			iRandomPool.AddRange(new ArraySegment<int>(iFavourites, 0, iFavCount));
			return;
		}
		for (int iGroup = 1; iGroup <= 16; iGroup++)
		{
			if ((iRandomSettings & Constants.RANDOM_GROUPS) > 0 && 0 == (iSettingsRandomGroups & (1 << (iGroup - 1))))
			{
				continue;
			}
			for (int iPos = 1, iEx; 1999 != (iEx = GetExNumberSub(iGroup, iPos)); iPos++)
			{
				if (CheckReleaseSchedule(iEx))
				{
					iRandomPool.Add(iEx);
				}
			}
		}
	}
}
