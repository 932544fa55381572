/*
 * Shows one game mode at a time from modeList, with the text at the same index of descList, and
 * cycles through the modes in either direction with wrap-around. The shared index lives in
 * Constants.CurrentMode and is read from saved prefs on Start. After every change,
 * ModeSelection.Instance.UpdateModeValues is called. descList must be at least as long as
 * modeList.
 */
using UnityEngine;
using UnityEngine.UI;

public class ModeDisplayStatic : MonoBehaviour
{
    public GameObject[] modeList;

    public string[] descList;

    Text Desc;

    // Use this for initialization
    void Start()
    {
        Constants.CurrentMode = PlayerPrefsManager.CurrentMode;

        for (int i = 0; i < modeList.Length; i++)
        {
            // Only the other modes' Images are disabled; the current one keeps whatever state the
            // scene gave it.
            if (i != Constants.CurrentMode)
            {
                modeList[i].GetComponent<Image>().enabled = false;
            }
        }

        Desc = GameObject.Find("ModeDescription").GetComponent<Text>();
        Desc.text = descList[Constants.CurrentMode];
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void RightButton()
    {

        modeList[Constants.CurrentMode].GetComponent<Image>().enabled = false;

        Constants.CurrentMode++;
        // Wraps at the end: with three modes, index 2 goes to 0. LeftButton wraps the other way,
        // from 0 to 2.
        if (Constants.CurrentMode == modeList.Length)
        {
            Constants.CurrentMode = 0;
        }
        Desc.text = descList[Constants.CurrentMode];
        modeList[Constants.CurrentMode].GetComponent<Image>().enabled = true;

        ModeSelection.Instance.UpdateModeValues();
    }

    public void LeftButton()
    {
        modeList[Constants.CurrentMode].GetComponent<Image>().enabled = false;

        Constants.CurrentMode--;
        if (Constants.CurrentMode < 0)
        {
            Constants.CurrentMode = modeList.Length - 1;
        }
        Desc.text = descList[Constants.CurrentMode];
        modeList[Constants.CurrentMode].GetComponent<Image>().enabled = true;

        ModeSelection.Instance.UpdateModeValues();
    }
}
