/*
 * Builds the level-select screen from saved progress. Start copies the saved current level into
 * Constants, moves the highlighter onto that level, and fills in the number and earned stars of
 * each unlocked level. It then scrolls to the current level and records every level's time limit.
 * LevelButton later reads the level index from the clicked button's object name. StartButton and
 * BackButton swap this menu for another prefab loaded from Resources.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class LevelSelection : MonoBehaviour {

    public GameObject LevelHighlighter;
    public GameObject LevelsParent;
    public ScrollType scrolltype;
    public Sprite starOnSprite;
    public string NextMenu;
    public string PreviousMenu;
    public Text AvailableCreditText;
    /// <summary>
    /// Indexed by level number, so a button's object name must equal its position in this array.
    /// </summary>
    public Level[] LevelsArray;
    public ScrollRect scroll;
    public int levelSpacing;

    // Use this for initialization
    void Start()
    {
        AvailableCreditText.text =  PlayerPrefsManager.AvailableCredit.ToString() +"$" ;

        Constants.CurrentLevel = PlayerPrefsManager.CurrentLevel;

        // SetAsFirstSibling makes the highlighter the level's first child, so it is drawn behind
        // the level's other children. Copying the world position centres it on the level.
        // Constants.CurrentLevel must be a valid index into LevelsArray.
        LevelHighlighter.transform.SetParent(LevelsArray[Constants.CurrentLevel].LevelParentObj.transform);
        LevelHighlighter.transform.SetAsFirstSibling();
        LevelHighlighter.transform.position = LevelsArray[Constants.CurrentLevel].LevelParentObj.transform.position;

        // Both arrays are reallocated on every Start with one slot per level, so values from an
        // earlier visit to this menu are discarded.
        Constants.timePerLevel = new int[LevelsArray.Length];
       
        Constants.starsPerLevel = new int[LevelsArray.Length];

        for (int i = 0; i < LevelsArray.Length; i++)
        {
            // GetUnlockLevels is used as the highest unlocked index, inclusive: if it returns 3,
            // levels 0 to 3 get their number and stars. Locked levels keep their prefab look.
            if (i <= PlayerPrefsManager.GetUnlockLevels())
            {

                if (i == Constants.CurrentLevel)
                {

                    // The current level uses its button's second child, the others use the first
                    // child. In both, grandchild 1 is hidden and grandchild 0 shows the 1-based
                    // number padded to two digits, e.g. index 4 shows "05".
                    LevelsArray[i].LevelParentObj.transform.GetChild(1).GetChild(1).gameObject.SetActive(false);
                    LevelsArray[i].LevelParentObj.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = string.Format("{0:00}", (i + 1));

                    // Only the current level is scrolled into view, after its label is set.
                    SnapTo(LevelsArray[i].LevelParentObj.GetComponent<RectTransform>());

                    int starsCount = PlayerPrefsManager.GetLevelStars(i);
                    if (starsCount > 0)
                    {
                        // there are 3 stars 2+3  ie index of stars is 2 3 4
                        // we light up 2 if there is 1 star 2 3 if there are two stars 2 3 4 if there are 3 stars
                        for (int j = 2; j < starsCount + 2; j++)
                        {
                            LevelsArray[i].LevelParentObj.transform.GetChild(1).GetChild(j).GetComponent<Image>().sprite = starOnSprite;
                        }
                    }
                    
                }
                else
                {

                    // Other unlocked levels use the same grandchild layout under the first child.
                    LevelsArray[i].LevelParentObj.transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
                LevelsArray[i].LevelParentObj.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = string.Format("{0:00}", (i + 1));


                    int starsCount = PlayerPrefsManager.GetLevelStars(i);
                    if (starsCount > 0)
                    {
                        // there are 3 stars 2+3  ie index of stars is 2 3 4
                        // we light up 2 if there is 1 star 2 3 if there are two stars 2 3 4 if there are 3 stars
                        for (int j = 2; j < starsCount + 2; j++)
                        {
                            LevelsArray[i].LevelParentObj.transform.GetChild(0).GetChild(j).GetComponent<Image>().sprite = starOnSprite;
                        }
                    }
                }
            }

            // Runs for every level, locked or not, so Constants.timePerLevel lines up with
            // LevelsArray index for index.
            Constants.timePerLevel[i] = LevelsArray[i].levelTimeInSeconds;
        }
    }


    /// <summary>
    /// The first term is the content's own position in its own local space. The content's
    /// anchoredPosition therefore becomes that minus the target's local position; e.g. a target at
    /// local (300, 0) moves the content by (-300, 0). The canvas is force-updated before, so this
    /// frame's layout positions are current, and after, so the move takes effect at once.
    /// </summary>
    public void SnapTo(RectTransform target)
    {
        Canvas.ForceUpdateCanvases();

        scroll.content.anchoredPosition =
        (Vector2)scroll.content.transform.InverseTransformPoint(scroll.content.transform.GetComponent<RectTransform>().position)
        - (Vector2)scroll.content.transform.InverseTransformPoint(target.position)
        ;
        Canvas.ForceUpdateCanvases();

    }

    /// <summary>
    /// Destroying this menu object means its Start runs again from scratch whenever the menu prefab
    /// is instantiated later.
    /// </summary>
    public void StartButton()
    {
        AudioManager.Instance.playSFX("PlayButtonSfx");

        Instantiate(Resources.Load("Menu/" + NextMenu));
        Destroy(this.gameObject);
    }

    public void BackButton()
    {
        AudioManager.Instance.playSFX("DefaultButtonSfx");

        Instantiate(Resources.Load("Menu/" + PreviousMenu));
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Button object names must be the plain level index, e.g. "4", because int.Parse throws on any
    /// other name. An unlocked pick is saved to PlayerPrefs and the highlighter moves; a locked
    /// pick only shows a popup.
    /// </summary>
    public void LevelButton()
    {
        AudioManager.Instance.playSFX("DefaultButtonSfx");

        GameObject clicked = EventSystem.current.currentSelectedGameObject;

        int CurrentPostion =int.Parse(clicked.name);

        if (CurrentPostion <= PlayerPrefsManager.GetUnlockLevels())
        {
            Constants.CurrentLevel = int.Parse(clicked.name);
            PlayerPrefsManager.CurrentLevel = Constants.CurrentLevel;

            LevelHighlighter.transform.SetParent(LevelsArray[Constants.CurrentLevel].LevelParentObj.transform);
            LevelHighlighter.transform.SetAsFirstSibling();
            LevelHighlighter.transform.position = LevelsArray[Constants.CurrentLevel].LevelParentObj.transform.position;
        }
        else
        {
            InfoPopup.instance.ShowMessage("Level Locked!", 1f, 0.3f);
        }
    }
}

/// <summary>
/// One Inspector entry per level: the button object whose children hold the number and stars, plus
/// that level's time limit in seconds.
/// </summary>
[System.Serializable]
public class Level
{
    public GameObject LevelParentObj;
    public int levelTimeInSeconds;
}
