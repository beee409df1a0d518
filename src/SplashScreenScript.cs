/*
 * Cancels notification 1, then after one second resets the Sound, Music and LoadFromPrevious
 * prefs, schedules a repeating notification on first launch only, and loads the main menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashScreenScript : MonoBehaviour {

	void Start () {
		
		LocalNotification.CancelNotification (1);

		Invoke ("LoadGame", 1);
	}

	void LoadGame() {

		PlayerPrefs.SetInt ("Sound", 1);
		PlayerPrefs.SetInt ("Music", 1);
		PlayerPrefs.SetInt ("LoadFromPrevious", 0);

		// An unset key reads as 0; storing 1 makes the scheduling happen only once.
		if (PlayerPrefs.GetInt ("IsFirstLaunch") == 0) {

			PlayerPrefs.SetInt ("IsFirstLaunch", 1);

			LocalNotification.SendRepeatingNotification(1, 84000, 84000, "Funny Food Kids Learning", "Your favourite fruits and veggies are here. Let's play and learn with them!", new Color32(41, 128, 185, 0xff), true, true, true, "app_icon");

		}

		SceneManager.LoadScene("MainMenu");
	}
}
