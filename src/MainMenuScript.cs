/*
 * Runs the main menu. On start it hides the banner through the component on the object tagged ADM.
 * It reopens level selection when LoadFromPrevious is 1, restores the music and sound buttons and
 * the camera music from PlayerPrefs, and shows the rate panel once enough plays have built up.
 * Most button handlers play a click sound when the stored Sound flag is 1, then use Invoke to
 * delay the panel change until an animation or sound has had time to run. The level manager writes
 * the NoOfPlays and LoadFromPrevious keys that are read here.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenuScript : MonoBehaviour 
{
	[SerializeField]
	private GameObject LevelSelectionPanel;

	[SerializeField]
	private GameObject RateusPanel;

	[SerializeField]
	private GameObject SettingsPanel;

	[SerializeField]
	private GameObject SettingsButton;

	[SerializeField]
	private GameObject MusicButton;

	[SerializeField]
	private GameObject SoundButton;

	[SerializeField]
	private Sprite MusicON;

	[SerializeField]
	private Sprite MusicOFF;

	[SerializeField]
	private Sprite SoundON;

	[SerializeField]
	private Sprite SoundOFF;

	/// <summary>
	/// These flags mirror PlayerPrefs, where 1 means on; handlers re-read the stored value instead
	/// of trusting the field.
	/// </summary>
	private bool ISMusicOn;
	private bool IsSoundOn;
	/// <summary>
	/// Tracks whether the settings panel is visible; it starts false, so the first OpenSettings
	/// shows the panel.
	/// </summary>
	private bool IsSettingsOpen;
	private int NoOfPlays;

	private void Start () 
	{
		GameObject.FindGameObjectWithTag("ADM").GetComponent<HeyZapScript>().HideBanner();

		// The level manager sets this to 1 before loading MainMenu, so returning from a level
		// skips straight to level selection.
		if(PlayerPrefs.GetInt("LoadFromPrevious") == 1)
		{
			//Load the  Level selection....
			OpenSelection();
		}

		// Any stored value other than 1, including the 0 returned for a key that was never set,
		// counts as off.
		IsSoundOn = PlayerPrefs.GetInt("Sound") == 1 ? true : false;
		ISMusicOn = PlayerPrefs.GetInt("Music") == 1 ? true : false;

		if(ISMusicOn)
		{
			MusicButton.GetComponent<Image>().overrideSprite = MusicON;

			// Music comes from the AudioSource on the main camera, while the button's
			// overrideSprite shows the current state.
			Camera.main.gameObject.GetComponent<AudioSource>().Play();
		}
		else
		{
			MusicButton.GetComponent<Image>().overrideSprite = MusicOFF;

			Camera.main.gameObject.GetComponent<AudioSource>().Pause();
		}

		if(IsSoundOn)
		{
			SoundButton.GetComponent<Image>().overrideSprite = SoundON;
		}
		else
		{
			SoundButton.GetComponent<Image>().overrideSprite = SoundOFF;
		}

		NoOfPlays = PlayerPrefs.GetInt("NoOfPlays");
		// The level manager adds one per finished or restarted level. After the third play the
		// counter is 3, so the panel shows and the counter is saved back as 0.
		if(NoOfPlays >= 3)
		{
			ShowRateus();
			NoOfPlays = 0;
			PlayerPrefs.SetInt("NoOfPlays",NoOfPlays);
		}
	}

	public void OpenSelectionCall()
	{
		IsSoundOn = PlayerPrefs.GetInt("Sound") == 1 ? true : false;
		if(IsSoundOn)
		{
			gameObject.GetComponent<AudioSource>().Play();
		}

		// The one-second delay gives the click sound time to play before OpenSelection deactivates
		// this object.
		Invoke("OpenSelection",1f);
	}

	public void OpenSelection()
	{
		LevelSelectionPanel.SetActive(true);
		gameObject.SetActive(false);
	}

	public void OpenSettings()
	{
		// Both the show and hide paths toggle through here, so this relies on IsSettingsOpen
		// matching the panel's real state.
		if(IsSettingsOpen)
		{
			SettingsPanel.SetActive(false);
		}
		else
		{
			SettingsPanel.SetActive(true);
		}

		IsSettingsOpen = !IsSettingsOpen;
	}

	public void ShowSettingsCall()
	{
		SettingsButton.GetComponent<Animator>().Play("ButtonSettings");

		IsSoundOn = PlayerPrefs.GetInt("Sound") == 1 ? true : false;
		if(IsSoundOn)
		{
			gameObject.GetComponent<AudioSource>().Play();
		}

		// Waits half a second so the ButtonSettings animation can start before the panel appears.
		Invoke("OpenSettings",0.5f);
	}

	public void HideSettingsCall()
	{
		SettingsPanel.GetComponent<Animator>().Play("SettingPanelZoomOut");

		IsSoundOn = PlayerPrefs.GetInt("Sound") == 1 ? true : false;
		if(IsSoundOn)
		{
			gameObject.GetComponent<AudioSource>().Play();
		}

		// Waits one second for SettingPanelZoomOut, then OpenSettings flips the open panel off.
		Invoke("OpenSettings",1f);
	}

	public void ToggleMusic()
	{
		// Takes the stored flag and applies the opposite. With stored 1, the button shows
		// MusicOFF, the camera audio pauses, and 0 is saved.
		ISMusicOn = PlayerPrefs.GetInt("Music") == 1 ? true : false;
		if(ISMusicOn)
		{
			MusicButton.GetComponent<Image>().overrideSprite = MusicOFF;

			Camera.main.gameObject.GetComponent<AudioSource>().Pause();
		}
		else
		{
			MusicButton.GetComponent<Image>().overrideSprite = MusicON;

			Camera.main.gameObject.GetComponent<AudioSource>().Play();
		}

		ISMusicOn = !ISMusicOn;
		PlayerPrefs.SetInt("Music",ISMusicOn ? 1 : 0);
	}

	public void ToggleSound()
	{
		IsSoundOn = PlayerPrefs.GetInt("Sound") == 1 ? true : false;
		if(IsSoundOn)
		{
			SoundButton.GetComponent<Image>().overrideSprite = SoundOFF;
		}
		else
		{
			SoundButton.GetComponent<Image>().overrideSprite = SoundON;
		}

		// The click sound plays only when sound has just been switched on, so switching it off is
		// silent.
		IsSoundOn = !IsSoundOn;
		if(IsSoundOn)
		{
			gameObject.GetComponent<AudioSource>().Play();
		}

		PlayerPrefs.SetInt("Sound", IsSoundOn ? 1 : 0);
	}

	public void Rateus()
	{
		Application.OpenURL("market://details?id=com.example.FunnyFoodKidsLearning");
	}

	public void MoreFun()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example%20Studio&hl=en");

		IsSoundOn = PlayerPrefs.GetInt("Sound") == 1 ? true : false;
		if(IsSoundOn)
		{
			gameObject.GetComponent<AudioSource>().Play();
		}
	}

	public void ShowRateus()
	{
		// Plays the panel's own AudioSource rather than the menu's.
		RateusPanel.SetActive(true);

		IsSoundOn = PlayerPrefs.GetInt("Sound") == 1 ? true : false;
		if(IsSoundOn)
		{
			RateusPanel.GetComponent<AudioSource>().Play();
		}
	}

	public void HideRateus()
	{
		RateusPanel.SetActive(false);
	}

	public void RateusYes()
	{
		Rateus();
	}

	public void LoadLevel(string LevelName)
	{
		// LevelName must name a scene included in the build for LoadScene to succeed.
		SceneManager.LoadScene(LevelName);
	}
}
