/*
 * Drives a grid of up to 50 video tiles for either one numbered group or the favourites list,
 * using the shared `globals` state for video numbers, favourites, download status and view mode.
 * `Start` gathers the scene's tile widgets, loads localized names and shows the last saved group.
 * `GetExNumber` maps a tile slot to a video number; slots are filled in order until the sentinel
 * 1999 (a "download all" tile) or 0 (end of group). Clicking a tile starts a coroutine that
 * downloads each missing video in turn. `Update` polls `globals` for changes in view mode,
 * language, quality and program state, then rebuilds the grid.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class exloader : MonoBehaviour
{
	public GameObject lrPrograms;
	public downloader dnlr;
	/// <summary>
	/// One-based group index, matching the 16 group toggles; `Start` overwrites it with the saved
	/// "LastGroup" value.
	/// </summary>
	public int iSelectedGroup = 1;
	/// <summary>
	/// Two parallel toggle sets (exGroupL and exGroupP in the scene); `LoadImages` switches both on
	/// for the selected group.
	/// </summary>
	Toggle[] tglGroups = new Toggle[16];
	Toggle[] tglGroupsP = new Toggle[16];
	/// <summary>
	/// Per-slot widget arrays, indexed by tile slot minus one; `Start` fills every entry, and later
	/// code uses them without null checks.
	/// </summary>
	Button[] Buttons = new Button[50];
    Button[] ButtonsPlay = new Button[50];
    Text[] Labels = new Text[50];
    Text[] LabelsPlay = new Text[50];
    Text[] LabelsFav = new Text[50];
    Text[] LabelsRmFav = new Text[50];
    Image[] imgDownload = new Image[50];
    Image[] imgDownloadHover = new Image[50];

    public Button exButton1,exButton2,exButton3,exButton4,exButton5,exButton6,exButton7,exButton8,exButton9,exButton10,
        exButton11, exButton12, exButton13, exButton14, exButton15, exButton16, exButton17, exButton18, exButton19, exButton20,
        exButton21, exButton22, exButton23, exButton24, exButton25, exButton26, exButton27, exButton28, exButton29, exButton30,
        exButton31, exButton32, exButton33, exButton34, exButton35, exButton36, exButton37, exButton38, exButton39, exButton40,
        exButton41, exButton42, exButton43, exButton44, exButton45, exButton46, exButton47, exButton48, exButton49, exButton50;
    public ScrollRect myScrollRect;
    private int iLanguagePrev;
    /// <summary>
    /// 999 makes the first `Update` differ from `globals.iQuality`, so names and labels are built
    /// on the first frame.
    /// </summary>
    private int iQualityPrev = 999;
    private bool bQualityH264Prev;
    private bool bInitClick = true;
    private int iProgramStatePrev;

    public void ScrollReset()
	{
        // Normalized positions: horizontal 0 is the left edge and vertical 1 is the top, so the
        // grid scrolls back to its first tile.
        myScrollRect.horizontalNormalizedPosition = 0f;
        myScrollRect.verticalNormalizedPosition = 1f;
	}

	public void SetNames()
	{
		// Builds a fresh table indexed directly by video number, so any number shown must be below
		// 2000. The text is looked up under the key "EX_" plus the number, and numbers not
		// assigned here stay null.
		globals.sNames = new string[2000];
		globals.sNames [101] = parser.Txt("EX_101");
		globals.sNames [102] = parser.Txt("EX_102");
		globals.sNames [103] = parser.Txt("EX_103");
		globals.sNames [104] = parser.Txt("EX_104");
		globals.sNames [105] = parser.Txt("EX_105");
		globals.sNames [106] = parser.Txt("EX_106");
		globals.sNames [107] = parser.Txt("EX_107");
		globals.sNames [108] = parser.Txt("EX_108");
		globals.sNames [109] = parser.Txt("EX_109");
		globals.sNames [110] = parser.Txt("EX_110");
		globals.sNames [111] = parser.Txt("EX_111");
		globals.sNames [112] = parser.Txt("EX_112");

		globals.sNames [201] = parser.Txt("EX_201");
		globals.sNames [202] = parser.Txt("EX_202");
		globals.sNames [203] = parser.Txt("EX_203");
		globals.sNames [204] = parser.Txt("EX_204");
		globals.sNames [205] = parser.Txt("EX_205");
		globals.sNames [206] = parser.Txt("EX_206");
		globals.sNames [207] = parser.Txt("EX_207");
		globals.sNames [208] = parser.Txt("EX_208");
		globals.sNames [209] = parser.Txt("EX_209");
		globals.sNames [210] = parser.Txt("EX_210");
		globals.sNames [211] = parser.Txt("EX_211");
		globals.sNames [212] = parser.Txt("EX_212");
		globals.sNames [213] = parser.Txt("EX_213");
		globals.sNames [216] = parser.Txt("EX_216");

		globals.sNames [301] = parser.Txt("EX_301");
		globals.sNames [302] = parser.Txt("EX_302");
		globals.sNames [303] = parser.Txt("EX_303");
		globals.sNames [304] = parser.Txt("EX_304");
		globals.sNames [305] = parser.Txt("EX_305");
		globals.sNames [306] = parser.Txt("EX_306");
		globals.sNames [307] = parser.Txt("EX_307");
		globals.sNames [308] = parser.Txt("EX_308");
		globals.sNames [309] = parser.Txt("EX_309");
        globals.sNames[310] = parser.Txt("EX_310");

        globals.sNames [401] = parser.Txt("EX_401");
		globals.sNames [402] = parser.Txt("EX_402");
		globals.sNames [403] = parser.Txt("EX_403");
		globals.sNames [404] = parser.Txt("EX_404");
		globals.sNames [405] = parser.Txt("EX_405");
		globals.sNames [406] = parser.Txt("EX_406");

		globals.sNames [501] = parser.Txt("EX_501");
		globals.sNames [502] = parser.Txt("EX_502");
		globals.sNames [503] = parser.Txt("EX_503");
		globals.sNames [504] = parser.Txt("EX_504");

		globals.sNames [601] = parser.Txt("EX_601");
		globals.sNames [602] = parser.Txt("EX_602");
		globals.sNames [603] = parser.Txt("EX_603");
		globals.sNames [604] = parser.Txt("EX_604");
		globals.sNames [605] = parser.Txt("EX_605");
		globals.sNames [606] = parser.Txt("EX_606");
		globals.sNames [607] = parser.Txt("EX_607");
        globals.sNames [609] = parser.Txt("EX_609");
		globals.sNames [614] = parser.Txt("EX_614");

		globals.sNames [701] = parser.Txt("EX_701");
		globals.sNames [702] = parser.Txt("EX_702");
		globals.sNames [703] = parser.Txt("EX_703");
		globals.sNames [704] = parser.Txt("EX_704");
		globals.sNames [705] = parser.Txt("EX_705");
		globals.sNames [706] = parser.Txt("EX_706");

		globals.sNames [801] = parser.Txt("EX_801");
		globals.sNames [802] = parser.Txt("EX_802");
		globals.sNames [803] = parser.Txt("EX_803");
		globals.sNames [804] = parser.Txt("EX_804");
		globals.sNames [805] = parser.Txt("EX_805");
		globals.sNames [806] = parser.Txt("EX_806");
		globals.sNames [807] = parser.Txt("EX_807");

		globals.sNames [901] = parser.Txt("EX_901");
		globals.sNames [902] = parser.Txt("EX_902");
		globals.sNames [903] = parser.Txt("EX_903");

		globals.sNames [1001] = parser.Txt("EX_1001");
		globals.sNames [1002] = parser.Txt("EX_1002");
		globals.sNames [1003] = parser.Txt("EX_1003");
		globals.sNames [1004] = parser.Txt("EX_1004");
		globals.sNames [1005] = parser.Txt("EX_1005");
		globals.sNames [1006] = parser.Txt("EX_1006");
		globals.sNames [1007] = parser.Txt("EX_1007");
        globals.sNames[1013] = parser.Txt("EX_1013");
        globals.sNames[1015] = parser.Txt("EX_1015");

        globals.sNames [1101] = parser.Txt("EX_1101");
		globals.sNames [1102] = parser.Txt("EX_1102");
		globals.sNames [1103] = parser.Txt("EX_1103");
		globals.sNames [1104] = parser.Txt("EX_1104");
		globals.sNames [1105] = parser.Txt("EX_1105");
		globals.sNames [1106] = parser.Txt("EX_1106");
		globals.sNames [1107] = parser.Txt("EX_1107");
		globals.sNames [1108] = parser.Txt("EX_1108");
		globals.sNames [1109] = parser.Txt("EX_1109");

		globals.sNames [1201] = parser.Txt("EX_1201");
		globals.sNames [1202] = parser.Txt("EX_1202");
		globals.sNames [1203] = parser.Txt("EX_1203");
		globals.sNames [1204] = parser.Txt("EX_1204");
		globals.sNames [1205] = parser.Txt("EX_1205");
		globals.sNames [1206] = parser.Txt("EX_1206");
		globals.sNames [1207] = parser.Txt("EX_1207");
		globals.sNames [1209] = parser.Txt("EX_1209");
		globals.sNames [1210] = parser.Txt("EX_1210");
        globals.sNames[1212] = parser.Txt("EX_1212");

        globals.sNames [1301] = parser.Txt("EX_1301");
		globals.sNames [1302] = parser.Txt("EX_1302");
		globals.sNames [1303] = parser.Txt("EX_1303");
		globals.sNames [1304] = parser.Txt("EX_1304");
		globals.sNames [1305] = parser.Txt("EX_1305");
		globals.sNames [1306] = parser.Txt("EX_1306");
		globals.sNames [1307] = parser.Txt("EX_1307");
		globals.sNames [1308] = parser.Txt("EX_1308");
		globals.sNames [1309] = parser.Txt("EX_1309");
		globals.sNames [1310] = parser.Txt("EX_1310");
		globals.sNames [1311] = parser.Txt("EX_1311");

		globals.sNames [1401] = parser.Txt("EX_1401");
		globals.sNames [1402] = parser.Txt("EX_1402");
		globals.sNames [1403] = parser.Txt("EX_1403");
		globals.sNames [1404] = parser.Txt("EX_1404");
		globals.sNames [1405] = parser.Txt("EX_1405");

		globals.sNames [1501] = parser.Txt("EX_1501");
		globals.sNames [1503] = parser.Txt("EX_1503");
		globals.sNames [1504] = parser.Txt("EX_1504");
		globals.sNames [1506] = parser.Txt("EX_1506");
		globals.sNames [1507] = parser.Txt("EX_1507");
		globals.sNames [1510] = parser.Txt("EX_1510");

		globals.sNames [1601] = parser.Txt("EX_1601");
		globals.sNames [1604] = parser.Txt("EX_1604");
		globals.sNames [1605] = parser.Txt("EX_1605");
		globals.sNames [1606] = parser.Txt("EX_1606");
		globals.sNames [1607] = parser.Txt("EX_1607");
		globals.sNames [1608] = parser.Txt("EX_1608");
		globals.sNames [1609] = parser.Txt("EX_1609");
		globals.sNames [1617] = parser.Txt("EX_1617");
		globals.sNames [1620] = parser.Txt("EX_1620");
        globals.sNames[1621] = parser.Txt("EX_1621");
        globals.sNames[1625] = parser.Txt("EX_1625");
        globals.sNames[1629] = parser.Txt("EX_1629");

        globals.sNames [1701] = parser.Txt("EX_1701");
		globals.sNames [1702] = parser.Txt("EX_1702");
		globals.sNames [1703] = parser.Txt("EX_1703");
		globals.sNames [1704] = parser.Txt("EX_1704");
		globals.sNames [1705] = parser.Txt("EX_1705");
		globals.sNames [1707] = parser.Txt("EX_1707");
		globals.sNames [1708] = parser.Txt("EX_1708");
		globals.sNames [1709] = parser.Txt("EX_1709");
		globals.sNames [1712] = parser.Txt("EX_1712");

		globals.sNames [1801] = parser.Txt("EX_1801");
		globals.sNames [1802] = parser.Txt("EX_1802");
		globals.sNames [1803] = parser.Txt("EX_1803");
		globals.sNames [1808] = parser.Txt("EX_1808");
		globals.sNames [1811] = parser.Txt("EX_1811");
		globals.sNames [1814] = parser.Txt("EX_1814");
		globals.sNames [1815] = parser.Txt("EX_1815");

		globals.sNames [1902] = parser.Txt("EX_1902");
		globals.sNames [1903] = parser.Txt("EX_1903");
		globals.sNames [1904] = parser.Txt("EX_1904");
		globals.sNames [1905] = parser.Txt("EX_1905");
		globals.sNames [1909] = parser.Txt("EX_1909");
        globals.sNames [1912] = parser.Txt("EX_1912");

        // Slot 1999 is the label of the "download all" tile, which `LoadImages` shows through
        // `globals.sNames[1999]` like any other tile.
        globals.sNames [1999] = parser.Txt("EX_1999");
    }

    private Sprite LoadImage(int iImage)
	{
        // Sprites are read from a Resources folder named after the video number; `Resources.Load`
        // returns null when no sprite exists, which leaves the tile with no image.
        return Resources.Load("ExImages/" + iImage.ToString(), typeof(Sprite)) as Sprite;
    }
	private Button GetButton(int iButton)
	{
		GameObject.Find ("exButton11").GetComponent<Button>();
		return GameObject.Find ("exButton" + iButton.ToString()).GetComponent<Button>();
	}
	/// <summary>
	/// Finds a child widget by the name "exButton" plus the slot number plus a suffix, e.g. slot 3
	/// with "Play" finds "exButton3Play". `GameObject.Find` only returns active objects.
	/// </summary>
	private Button GetButtonSub(int iButton, string sBtn)
	{
		return GameObject.Find ("exButton" + iButton.ToString() + sBtn).GetComponent<Button>();
	}

	/// <summary>
	/// Returns the video number for the iEx-th visible slot of a group. It skips entries that
	/// `globals.CheckReleaseSchedule` rejects, and returns the sentinel 0 or 1999 as soon as one is
	/// met. Example: if the group's entries are 101 (released), 102 (not released), 103 (released),
	/// then iEx=2 yields 103.
	/// </summary>
	public int GetExNumber(int iGroup, int iEx)
	{
        int i = 1;
		int iVideoCounter = 1;
        int retVal = 0;

        for (i = 1; i < 50; i++)
        {
			retVal = globals.GetExNumberSub (iGroup, i);
			// Sentinels end the scan before the counter is checked. Every slot past the first 1999
			// therefore also resolves to 1999, which `LoadImages` hides using `bFoundEmpty`.
			if (0 == retVal || 1999 == retVal)
            {
				return retVal;
            }
                
			if (globals.CheckReleaseSchedule (retVal)) {
				if (iVideoCounter == iEx) {
					return retVal;
				}
				iVideoCounter++;
			}
				
        }
        return 0;
    }

	/// <summary>
	/// Gives the one-based slot of the first video in the selected group with no local file, or 0
	/// when the group ends first. The download coroutine uses it to pick its next target.
	/// </summary>
	private int GetNextVideoForDownload()
	{
		int i = 1;
		int iVideo = 0;

		// The loop runs to slot 50, while `GetExNumber` can count at most 49 entries per group.
		for (i = 1; i < 51; i++) 
		{
			iVideo = GetExNumber (iSelectedGroup, i);
			print (iVideo);
			if (1999 == iVideo || 0 == iVideo) 
			{
				return 0;
			}
			
			if (!DownloadCheck (iVideo))
			{
				return i;
			}
		}

		return 0;
	}

	/// <summary>
	/// Treats the 1999 tile as always present, and any other number as downloaded when
	/// "&lt;number&gt;.mp4" exists under `globals.sDataPath`. For 0 it checks "0.mp4".
	/// </summary>
	private bool DownloadCheck(int iVideo)
	{
		string sFile = "";
		if (1999 == iVideo) {
			return true;
		}
		sFile = iVideo.ToString () + ".mp4";
		if (System.IO.File.Exists (globals.sDataPath + "/" + sFile))
			return true;

		return false;
	}

	/// <summary>
	/// Shows a download marker on each tile whose video file is missing. It then hides the
	/// "download all" tile once nothing before it is missing, e.g. with slots 101 (present), 102
	/// (missing), 1999, the tile stays visible.
	/// </summary>
	public void DownloadIconsSet()
	{
		int i = 0;
		int n = 0;
		bool bCompleted = true;
		int iStartDownloadAll = 1999;

		// The favourites view hides every marker here, and `RefreshFavourites` then re-enables the
		// markers it needs.
		if (globals.bFavouritesView) 
		{
			for (i = 1; i <= 50; i++)
			{
				imgDownload [i - 1].gameObject.SetActive (false);
			}
			return;
		}

		for (i = 1; i <= 50; i++) {
			n = GetExNumber (iSelectedGroup, i);
			// Records only the first 1999 slot, so `bCompleted` counts missing videos that sit
			// before the "download all" tile.
			if (1999 == n && 1999 == iStartDownloadAll) {
				iStartDownloadAll = i;
			}

			if (DownloadCheck (n)) {
                imgDownload[i - 1].gameObject.SetActive(false);
			} else {
                imgDownload[i - 1].gameObject.SetActive(true);
				if (1999 == iStartDownloadAll) {
					bCompleted = false;
				}
			}
		}

		// When the group has no 1999 entry, the "download all" tile is left unchanged.
		if (1999 != iStartDownloadAll) {
			Button myBtn = Buttons [iStartDownloadAll - 1];
			if (bCompleted) {
				myBtn.gameObject.SetActive (false);
			} else {
				myBtn.gameObject.SetActive (true);
			}
		}
	}
	/// <summary>
	/// Rebuilds the grid for a group. With iExGroup 0 it redraws the current group, and any other
	/// value switches group, saves it as "LastGroup" and syncs both toggle sets.
	/// </summary>
	public void LoadImages(int iExGroup)
	{
		int i = 0;
        int iExNumber = 0;
        bool bFoundEmpty = false;

		hoverButtonsOff ();
		// Resets the shared progress value before the grid is redrawn.
		globals.iDownloadProgress = 100;

		// Signals a running download coroutine to stop after its current file; `DownloadAddCo`
		// clears the flag when it starts.
		bDownloadAllCancel = true;

		ScrollReset ();

		globals.bFavouritesView = false;
        if (iExGroup == 0)
            iExGroup = iSelectedGroup;
        else
        {
			iSelectedGroup = iExGroup;
			PlayerPrefs.SetInt("LastGroup", iSelectedGroup);
			if (!tglGroups[iSelectedGroup - 1].isOn) tglGroups[iSelectedGroup - 1].isOn = true;
			if (!tglGroupsP[iSelectedGroup - 1].isOn) tglGroupsP[iSelectedGroup - 1].isOn = true;
			// `exClick` returns at once for 0, so this call changes nothing.
			exClick(0);
        }


        for (i = 1; i <= 50; i++)
        {
			iExNumber = GetExNumber (iExGroup, i);
            if (1999 == iExNumber) 
			{
                // Only the first 1999 becomes the "download all" tile; later ones become 0 and
                // their buttons are hidden.
                if (bFoundEmpty) iExNumber = 0;
            }

			Button myBtn = Buttons[i - 1];
            if (iExNumber > 0)
            {
				myBtn.image.sprite = LoadImage (iExNumber);
                myBtn.gameObject.SetActive(true);
                Labels[i - 1].text = globals.sNames[iExNumber];

				downloadIcon = myBtn.gameObject.GetComponent<downloadIconHandler> ();
				if (1999 == iExNumber) 
				{
                    bFoundEmpty = true;
					downloadIcon.SetStatusDownloadAll ();
				}
				else
				{
					downloadIcon.SetStatusNormal ();
				}
            }
            else
                myBtn.gameObject.SetActive(false);
        }
		DownloadIconsSet ();
	}

	/// <summary>
	/// Scratch reference reused by several methods; it holds the handler last fetched from a tile.
	/// </summary>
	private downloadIconHandler downloadIcon;
	bool bDownloadAllCancel;
	/// <summary>
	/// `globals.bDownloadAll` ensures only one download coroutine runs; it is cleared when
	/// `DownloadAddCo` ends.
	/// </summary>
	void DownloadAdd()
	{
		if (globals.bDownloadAll)
			return;
		globals.bDownloadAll = true;
		StartCoroutine( DownloadAddCo() );
	}

	/// <summary>
	/// Downloads the selected group's missing videos one at a time until none remain. It stops when
	/// the favourites view opens, the status is 2, the cancel flag is set, or the 1000-iteration
	/// limit runs out.
	/// </summary>
	IEnumerator DownloadAddCo()
	{
		int iEx = 0;
		int iVideo = 0;
		int iSafety = 1000;
		bDownloadAllCancel = false;
		while (iSafety-- > 0 && !globals.bFavouritesView) {
			iEx = GetNextVideoForDownload ();
			if (0 == iEx)
				break;
			// Marks the tile as downloading before the request is made, so the icon shows the
			// state while the file transfers.
			downloadIcon = Buttons [iEx - 1].gameObject.GetComponent<downloadIconHandler> ();
			downloadIcon.SetStatusDownloading ();
			iVideo = GetExNumber (iSelectedGroup, iEx);
			dnlr.doDownload (iVideo.ToString(), false);
            // Treats status 0 as "still running" and polls once a second; the downloader is
            // expected to change it when the transfer ends.
            while (globals.iDownloadStatus == 0)
            {
                yield return new WaitForSeconds(1);
            }
            if (2 == globals.iDownloadStatus) break;
            // Refreshes the markers after each file, so finished tiles lose their marker before
            // the next file is picked.
            DownloadIconsSet ();
			if (bDownloadAllCancel)
				break;
		}
		globals.bDownloadAll = false;
	}

	/// <summary>
	/// Slot 0 means "no tile" and is ignored. Any other click starts the bulk download if it is
	/// idle, marks the tile, and sets `globals.iSelectedVideo` from the favourites list or the
	/// group, depending on the view.
	/// </summary>
	public void exClick(int iEx)
	{
		if (0 == iEx)
			return;
		DownloadAdd ();
		downloadIcon = Buttons [iEx - 1].gameObject.GetComponent<downloadIconHandler> ();
		downloadIcon.SetStatusDownloading ();

		if (globals.bFavouritesView) {
			globals.iSelectedVideo = globals.iFavourites [iEx-1];
		} else {
			globals.iSelectedVideo = GetExNumber (iSelectedGroup, iEx);
		}
	}

	/// <summary>
	/// Maps a tile slot to its video number using whichever list the grid is currently showing.
	/// </summary>
	private int GetButtonExNumber(int iEx)
	{
		if (globals.bFavouritesView) {
			return globals.iFavourites [iEx-1];
		}
		return GetExNumber (iSelectedGroup, iEx);
	}

	public void favAddClick(int iEx)
	{
		int iExNumber = GetButtonExNumber (iEx);
		// The favourites array holds 50 entries; only the first `iFavCount` are searched, so a
		// full list or a duplicate number is ignored.
		if (globals.iFavCount >= 50 || System.Array.IndexOf (globals.iFavourites, iExNumber, 0, globals.iFavCount) >= 0)
			return;
		// Appends the number, then bumps the change counter and sets the save flag so other code
		// can react and persist the list.
		globals.iFavourites [globals.iFavCount++] = iExNumber;
		globals.iFavouritechange++;
		globals.bSettingsNeedSave = true;
	}

	public void favRemoveClick(int iEx)
	{
		int iExNumber = GetButtonExNumber (iEx);
		int i = System.Array.IndexOf (globals.iFavourites, iExNumber, 0, globals.iFavCount);
		if (i < 0)
			return;
		// Shifts the tail of the list left by one over the removed entry. Example: count 4
		// [a,b,c,d] with b at i=1 copies 2 entries to give [a,c,d,d], then the count becomes 3.
		System.Array.Copy (globals.iFavourites, i + 1, globals.iFavourites, i, globals.iFavCount - i - 1);
		globals.iFavCount--;
		globals.iFavouritechange++;
		globals.bSettingsNeedSave = true;
		RefreshFavourites ();
	}

	public void ShowLastSelection()
	{
		// "LastEx" defaults to 0 when it has never been saved.
		int iLastEx = PlayerPrefs.GetInt ("LastEx");
		hoverButtonsOn (iLastEx);
	}

	/// <summary>
	/// Shows the play button only on the hovered slot, except outside favourites, where a tile
	/// whose handler reports `QueryDownload` gets none. It adds a hover border when the hovered
	/// tile is the "download all" one, then records the selection and saves it as "LastEx".
	/// </summary>
	public void hoverButtonsOn(int iEx)
	{
		int i = 0;
		for (i = 0; i < 50; i++) {
			downloadIcon = Buttons [i].gameObject.GetComponent<downloadIconHandler> ();
			if (downloadIcon.QueryDownload () && !globals.bFavouritesView) {
				ButtonsPlay [i].gameObject.SetActive (false);
			}
			else if (i + 1 == iEx) {
				ButtonsPlay [i].gameObject.SetActive (true);
			} else {
				ButtonsPlay [i].gameObject.SetActive (false);
			}
			if (i + 1 == iEx && downloadIcon.QueryDownloadAllIcon())
			{
				imgDownloadHover [i].gameObject.SetActive (true);
			}
		}

		if (globals.bFavouritesView) {
			globals.iSelectedVideo = globals.iFavourites [iEx-1];
		} else {
			globals.iSelectedVideo = GetExNumber (iSelectedGroup, iEx);
		}
        PlayerPrefs.SetInt("LastEx", iEx);
	}

	public void ExPointerExit()
	{
		hoverButtonsOff ();
	}
	/// <summary>
	/// Hides every play button and hover border. Tiles whose handler reports `QueryDownload` also
	/// get `HoverOff`.
	/// </summary>
	public void hoverButtonsOff()
	{
		int i = 0;
		for (i = 0; i < 50; i++) {
			downloadIcon = Buttons [i].gameObject.GetComponent<downloadIconHandler> ();
			if (downloadIcon.QueryDownload ()) {
				downloadIcon.HoverOff ();
			}
			imgDownloadHover [i].gameObject.SetActive (false);
			ButtonsPlay [i].gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Fills the first `iFavCount` tiles from the favourites list and hides the rest. Setting
	/// `bFavouritesView` is also seen by `Update`, which calls `RefreshFavourites` on the next
	/// frame.
	/// </summary>
	public void ShowFavourites(bool bRefreshOnly)
	{
		int i = 0;
		int iExNumber;
		hoverButtonsOff ();
		ScrollReset ();

		if (!bRefreshOnly) {
			exClick (0);
		}
			
		globals.bFavouritesView = true;

		for (i = 0; i < globals.iFavCount; i++) {

			iExNumber = globals.iFavourites [i];

			Button myBtn = Buttons[i];

			myBtn.image.sprite = LoadImage (iExNumber);
			myBtn.gameObject.SetActive (true);
			Labels [i].text = globals.sNames [iExNumber];

			if (DownloadCheck (iExNumber)) {
				imgDownload [i].gameObject.SetActive (false);
			}
			else {
				imgDownload [i].gameObject.SetActive (true);
			}
		}
		for (; i < 50; i++) {
			Buttons [i] .gameObject.SetActive (false);	
		}
	}

	/// <summary>
	/// Does nothing outside the favourites view. `DownloadIconsSet` first hides every marker, then
	/// the loop re-shows the marker for each favourite that has no file.
	/// </summary>
	public void RefreshFavourites()
	{
		int i = 0;
		int iExNumber;

		if (!globals.bFavouritesView)
			return;

		DownloadIconsSet ();

		for (i = 0; i < globals.iFavCount; i++) {

			iExNumber = globals.iFavourites [i];

			Button myBtn = Buttons[i];

			myBtn.image.sprite = LoadImage (iExNumber);
			myBtn.gameObject.SetActive (true);
			Labels [i].text = globals.sNames [iExNumber];

			if (DownloadCheck (iExNumber)) {
				imgDownload [i].gameObject.SetActive (false);
			}
			else {
				imgDownload [i].gameObject.SetActive (true);
			}
		}
		for (; i < 50; i++) {
			Buttons [i] .gameObject.SetActive (false);	
		}
	}
	int iLastGroup;
	// Use this for initialization
	void Start () 
	{
		// The numbered scene objects found below (ExLabelN, imgDownloadN, exGroupLN and others)
		// must exist and be active at start, or `GetComponent` is called on null.
		int i = 0;

		Buttons [0] = exButton1;
		Buttons [1] = exButton2;
		Buttons [2] = exButton3;
		Buttons [3] = exButton4;
		Buttons [4] = exButton5;
		Buttons [5] = exButton6;
		Buttons [6] = exButton7;
		Buttons [7] = exButton8;
		Buttons [8] = exButton9;
		Buttons [9] = exButton10;
		Buttons [10] = exButton11;
		Buttons [11] = exButton12;
		Buttons [12] = exButton13;
		Buttons [13] = exButton14;
		Buttons [14] = exButton15;
		Buttons [15] = exButton16;
		Buttons [16] = exButton17;
		Buttons [17] = exButton18;
		Buttons [18] = exButton19;
		Buttons [19] = exButton20;
		Buttons [20] = exButton21;
		Buttons [21] = exButton22;
		Buttons [22] = exButton23;
		Buttons [23] = exButton24;
		Buttons [24] = exButton25;
		Buttons [25] = exButton26;
		Buttons [26] = exButton27;
		Buttons [27] = exButton28;
		Buttons [28] = exButton29;
		Buttons [29] = exButton30;
		Buttons [30] = exButton31;
		Buttons [31] = exButton32;
		Buttons [32] = exButton33;
		Buttons [33] = exButton34;
		Buttons [34] = exButton35;
		Buttons [35] = exButton36;
		Buttons [36] = exButton37;
		Buttons [37] = exButton38;
		Buttons [38] = exButton39;
		Buttons [39] = exButton40;
		Buttons [40] = exButton41;
		Buttons [41] = exButton42;
		Buttons [42] = exButton43;
		Buttons [43] = exButton44;
		Buttons [44] = exButton45;
		Buttons [45] = exButton46;
		Buttons [46] = exButton47;
		Buttons [47] = exButton48;
		Buttons [48] = exButton49;
		Buttons [49] = exButton50;

        for (i = 0; i < 50; i++)
        {
			ButtonsPlay[i] = GetButtonSub (i + 1, "Play");
            Labels[i] = GameObject.Find("ExLabel" + (i + 1)).GetComponent<Text>();
            imgDownload[i] = GameObject.Find("imgDownload" + (i + 1)).GetComponent<Image>();

            LabelsPlay[i] = GameObject.Find("exButtonPlayLabel" + (i + 1)).GetComponent<Text>();
            LabelsFav[i] = GameObject.Find("exButtonFavLabel" + (i + 1)).GetComponent<Text>();
            LabelsRmFav[i] = GameObject.Find("exButtonRmFavLabel" + (i + 1)).GetComponent<Text>();
            imgDownloadHover[i] = GameObject.Find("imgHoverBorder" + (i + 1)).GetComponent<Image>();
        }
		for (i = 0; i < 16; i++) {
			tglGroups [i] = GameObject.Find ("exGroupL" + (i + 1)).GetComponent<Toggle> ();
			tglGroupsP [i] = GameObject.Find ("exGroupP" + (i + 1)).GetComponent<Toggle> ();
		}
        SetNames();
		// The saved group is used as a toggle index without a range check, so it must lie between
		// 1 and 16.
		iLastGroup = PlayerPrefs.GetInt ("LastGroup", 1);
		iSelectedGroup = iLastGroup;
		tglGroups [iSelectedGroup - 1].isOn = true;
		tglGroupsP [iSelectedGroup - 1].isOn = true;
        LoadImages(iSelectedGroup);

		ShowLastSelection ();

		globals.bFavouritesView = false;

        lrPrograms.SetActive(false);

		// `bInitReady` is set last, after the grid, names and random pool are ready.
		globals.initRandomPool ();
        globals.bInitReady = true;
    }
	private bool bFavouritesViewPrev = false;
	// Update is called once per frame
	void Update () 
	{
		// Tracks view changes made by any code, including `ShowFavourites`, and redraws the
		// favourites once per change.
		if (bFavouritesViewPrev != globals.bFavouritesView) {
			bFavouritesViewPrev = globals.bFavouritesView;
			RefreshFavourites ();
		}

        // A change in language, quality or H264 setting reloads names, then redraws the current
        // view. The button captions are rebuilt only in the group view.
        if (iLanguagePrev != globals.iSettingsLanguage || globals.iQuality != iQualityPrev || globals.bQualityH264 != bQualityH264Prev)
		{
            iQualityPrev = globals.iQuality;
            bQualityH264Prev = globals.bQualityH264;
            SetNames();
			if (globals.bFavouritesView) {
				RefreshFavourites ();
			} else {
				iLanguagePrev = globals.iSettingsLanguage;
				LoadImages(iSelectedGroup);

                int i = 0;
                for (i = 0; i < 50; i++)
                {
                    LabelsPlay[i].text = parser.Txt("_START_VIDEO").ToUpper();
                    LabelsFav[i].text = parser.Txt("_ADD_TO_FAVOURITES").ToUpper();
                    LabelsRmFav[i].text = parser.Txt("_REMOVE_FROM_FAVOURITES").ToUpper();
                }
			}
		}

		if (iProgramStatePrev != globals.iProgramState)
        {
			// Only a change of program state from 7 to 3 redraws the grid; `LoadImages(0)` keeps
			// the current group.
			if (7 == iProgramStatePrev && 3 == globals.iProgramState)
            {
				if (globals.bFavouritesView) {
					ShowFavourites (true);
				} else {
					LoadImages (0);
				}
            }
			iProgramStatePrev = globals.iProgramState;
        }
	}
}
