/*
 * Shows the one flag object that matches the language index in globals.iSettingsLanguage. Each
 * frame Update compares that index with the last one it handled. Only when the index has changed
 * does it hide all fifteen flags and activate the one the switch maps to.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class FlagIcon : MonoBehaviour
{
    public GameObject FlagFi;
    public GameObject FlagFiSv;
    public GameObject FlagSe;
    public GameObject FlagEn;
    public GameObject FlagDk;
    public GameObject FlagRu;
    public GameObject FlagNo;
    public GameObject FlagEe;
    public GameObject FlagPl;
    public GameObject FlagDe;
    public GameObject FlagEs;
    public GameObject FlagZh;
    public GameObject FlagJa;
    public GameObject FlagNl;
    public GameObject FlagFr;



    /// <summary>
    /// Starts at 0, which no case maps to. If the language is 0 at launch, Update returns early and
    /// the flags stay as they were set in the scene; any other value triggers the first refresh.
    /// </summary>
    private int iLanguagePrev = 0;
    

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (iLanguagePrev == globals.iSettingsLanguage)
            return;
        iLanguagePrev = globals.iSettingsLanguage;

        // Hiding every flag first means an index outside 1 to 15 leaves none visible, since the
        // switch has no default case.
        FlagFi.SetActive(false);
        FlagFiSv.SetActive(false);
        FlagSe.SetActive(false);
        FlagEn.SetActive(false);
        FlagDk.SetActive(false);
        FlagRu.SetActive(false);
        FlagNo.SetActive(false);
        FlagEe.SetActive(false);
        FlagPl.SetActive(false);
        FlagDe.SetActive(false);
        FlagEs.SetActive(false);
        FlagZh.SetActive(false);
        FlagJa.SetActive(false);
        FlagNl.SetActive(false);
        FlagFr.SetActive(false);
        switch (globals.iSettingsLanguage)
        {
            // The case numbers do not follow field order: for example, 3 shows FlagFiSv, 13 shows
            // FlagNl and 14 shows FlagJa.
            case 1:
                FlagFi.SetActive(true);
                break;
            case 2:
                FlagEn.SetActive(true);
                break;
            case 3:
                FlagFiSv.SetActive(true);
                break;
            case 4:
                FlagRu.SetActive(true);
                break;
            case 5:
                FlagDk.SetActive(true);
                break;
            case 6:
                FlagEe.SetActive(true);
                break;
            case 7:
                FlagSe.SetActive(true);
                break;
            case 8:
                FlagNo.SetActive(true);
                break;
            case 9:
                FlagPl.SetActive(true);
                break;
            case 10:
                FlagDe.SetActive(true);
                break;
            case 11:
                FlagEs.SetActive(true);
                break;
            case 12:
                FlagZh.SetActive(true);
                break;
            case 13:
                FlagNl.SetActive(true);
                break;
            case 14:
                FlagJa.SetActive(true);
                break;
            case 15:
                FlagFr.SetActive(true);
                break;

        }
    }
}
