/*
 * Pauses play by setting the pause flag, opening the pause menu, stopping time and hiding the HUD.
 */
using UnityEngine;

public class HudMenuHandler : MonoBehaviour {

    public void PauseGame()
    {
        Constants.isGamePause = true;
        Instantiate(Resources.Load("Menu/PauseMenu"));
        Time.timeScale = 0;
        GameManager.Instance.HideHudMenu();

    }

}
