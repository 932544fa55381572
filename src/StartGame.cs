/*
 * Builds the scene's shared menus and managers from Resources. Each prefab is created only when no
 * object with its tag already exists, so an instance already present is not duplicated. Awake then
 * sets scenetoload to 1, and Start shows the startup reward when its status is true.
 */
using UnityEngine;

public class StartGame : MonoBehaviour 
{
	void Awake()
	{
		if (!GameObject.FindGameObjectWithTag("MainMenu"))
		{
			Instantiate(Resources.Load("Menu/MainMenu"));
		}

		if (!GameObject.FindGameObjectWithTag("AdsManager"))
		{
			Instantiate(Resources.Load("Manager/AdsManager"));
		}

        if (!GameObject.FindGameObjectWithTag("PlayGamesManager"))
        {
            Instantiate(Resources.Load("Manager/PlayGamesManager"));
        }

		if (!GameObject.FindGameObjectWithTag("FacebookManager"))
		{
			Instantiate(Resources.Load("Manager/FacebookManager"));
		}

		if (!GameObject.FindGameObjectWithTag("AudioManager"))
		{
			Instantiate(Resources.Load("Menu/AudioManager"));
		}

		if (!GameObject.FindGameObjectWithTag("MessageSystem"))
		{
			Instantiate(Resources.Load("Menu/MessageSystem"));
		}

		// Set after the spawning checks, each time this scene wakes.
		Constants.scenetoload = 1;
	}


	void Start()
	{
		// Runs in Start, after every Awake check above has created its prefabs.
		if (PlayerPrefsManager.StartupRewardStatus)
		{
			Instantiate(Resources.Load("Menu/StartupReward"));
		}
	}

	void Update()
	{

	}
}
