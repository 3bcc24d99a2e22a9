/*
 * Builds a UI list of favourite exercises from globals, one instantiated template item per entry,
 * each with a name and an image loaded from Resources by exercise number. Update rebuilds the
 * whole list whenever the favourites change counter or the language differs from the last values
 * it saw.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;



public class favourites_list : MonoBehaviour
{
    public Transform Parent;
    public GameObject goTemplate;
    public TextMeshProUGUI TemplateExName;
    public Image exImg;
    /// <summary>
    /// Holds at most 100 items; favouritesListUpdate writes globals.iFavCount entries here.
    /// </summary>
    GameObject[] goListItems = new GameObject[100];
    int iItemCount = 0;
    private int iFavouritechangePrev = 0;
    private int iPrevLanguage;

    GameObject AddListItem(int iEx, GameObject goTemplate_, Transform Parent_)
    {

        // Fills the shared name text and image before cloning the template; for example, iEx 7
        // loads the sprite at ExImages/7.
        TemplateExName.text = globals.sNames[iEx];
        exImg.sprite = Resources.Load("ExImages/"+iEx.ToString(), typeof(Sprite)) as Sprite;
        GameObject goInst;
        goInst = Instantiate(goTemplate_, Parent_);
        goInst.SetActive(true);
        return goInst;
    }

    // Start is called before the first frame update
    void Start()
    {

    }


    void ClearOldFavourites()
    {
        int i;
        for (i = 0; i < iItemCount; i++)
        {
            Destroy(goListItems[i]);
        }
        iItemCount = 0;
    }
    void favouritesListUpdate()
    {
        int ie;
        ClearOldFavourites();
        for (ie = 0; ie < globals.iFavCount; ie++)
        {
            goListItems[ie] = AddListItem(globals.iFavourites[ie], goTemplate, Parent);
        }
        iItemCount = ie;

    }

    // Update is called once per frame
    void Update()
    {
        if ((globals.iFavouritechange != iFavouritechangePrev) || iPrevLanguage != globals.iSettingsLanguage)
        {
            iPrevLanguage = globals.iSettingsLanguage;
            favouritesListUpdate();
            iFavouritechangePrev = globals.iFavouritechange;
        }
    }
}
