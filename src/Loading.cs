/*
 * Loads the scene named in Constants.scenetoload asynchronously while spinning an icon and showing
 * the load progress as a bar and a percentage.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Loading : MonoBehaviour {

    public Transform loadingIconCircle;

    public Image loadingBar;
    public Text loadingProgress;
    AsyncOperation async;

	// Use this for initialization
	void Start () {
        StartCoroutine("LoadLevel");
	}
	
	// Update is called once per frame
	void Update () {
        loadingIconCircle.Rotate(0, 0, -1);
        loadingBar.fillAmount = async.progress;
        // progress runs from 0 to 1, so a value of 0.45 is shown as "45%".
        loadingProgress.text = string.Format("{0:N0}%",(async.progress*100));
	}

    IEnumerator LoadLevel()
    {
        async = Application.LoadLevelAsync(Constants.scenetoload);
        yield return async;
    }
}
