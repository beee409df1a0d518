/*
 * Runs the cake scene in stages. Tube completion swaps Tubes for DTubes; DTube completion waits 1
 * s, plays the plate move, then after 1.5 s shows the toppings set for BaseChoice. Finishing the
 * cake hides the tray, centres the plate, spawns one random particle effect and returns to the
 * main menu after 5 s. Leaving or restarting bumps the NoOfPlays pref and shows an interstitial.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CakeLevelManagerScript : MonoBehaviour 
{
	[SerializeField] private GameObject Tubes,DTubes,Plate,Toppings,Tray,BrownToppings,RedToppings,YellowToppings;
	[SerializeField] private GameObject[] Particles;
	[SerializeField] private GameObject ButtonRestart;
	public bool AllowClickOnTube,AllowClickOnDTube;
	public int ToppingsCount,BaseChoice;
	bool IsSoundOn, IsMusicOn;
	void Start () 
	{
		GameObject.FindGameObjectWithTag ("ADM").GetComponent<HeyZapScript>().ShowBannerOnTop();
		AllowClickOnTube = true;
		AllowClickOnDTube = true;
		IsMusicOn = PlayerPrefs.GetInt("Music") == 1 ? true : false;
		if (IsMusicOn) 
		{
			Camera.main.gameObject.GetComponent<AudioSource> ().Play ();
		}
		else
		{
			
			Camera.main.gameObject.GetComponent<AudioSource> ().Pause ();
		}
	}

	public void OnTubesCompleted()
	{
		Tubes.SetActive (false);
		DTubes.SetActive (true);
	}

	public void OnDTubesCompleted()
	{
		DTubes.SetActive (false);
		Invoke ("MovePlate", 1f);
	
	}
	void MovePlate()
	{
		Plate.GetComponent<Animator> ().Play ("PlateMove");
		Invoke ("EnableToppings", 1.5f);
	}

	void EnableToppings()
	{
		Toppings.SetActive (true);
		// BaseChoice 1 and 3 set 18 toppings and 2 sets 17; any other value enables no topping set
		// and leaves ToppingsCount as it was.
		if (BaseChoice == 1) 
		{
			ToppingsCount = 18;
			BrownToppings.SetActive (true);
		}
		else if (BaseChoice == 2) 
		{
			ToppingsCount = 17;
			RedToppings.SetActive (true);
		}
		else if (BaseChoice == 3) 
		{
			ToppingsCount = 18;
			YellowToppings.SetActive (true);
		}
	}

	public void OnCakeFinished()
	{
		Tray.GetComponent<SpriteRenderer> ().enabled = false;
		Plate.GetComponent<Animator> ().Play ("PlateMoveToCenter");
		// Integer Random.Range excludes 6, so Particles needs at least six entries (indices 0 to
		// 5).
		Instantiate (Particles[Random.Range(0,6)], new Vector2 (0f, -6.5f), Quaternion.Euler(-90f, 0f , 0f));
		Invoke ("GoBack",5f);
		IsSoundOn = PlayerPrefs.GetInt("Sound") == 1 ? true : false;
		if (IsSoundOn) 
		{
			gameObject.GetComponent<AudioSource> ().Play ();
		}
	}

	public void GoBack()
	{
		int NoOfPlays = PlayerPrefs.GetInt ("NoOfPlays");
		NoOfPlays++;
		PlayerPrefs.SetInt ("NoOfPlays", NoOfPlays);
		GameObject.FindGameObjectWithTag ("ADM").GetComponent<HeyZapScript>().ShowInterstitial();
		// Only GoBack sets LoadFromPrevious; Restart reloads the cake scene without it.
		PlayerPrefs.SetInt ("LoadFromPrevious", 1);
		SceneManager.LoadScene ("MainMenu");
	}

	public void Restart()
	{
		int NoOfPlays = PlayerPrefs.GetInt ("NoOfPlays");
		NoOfPlays++;
		PlayerPrefs.SetInt ("NoOfPlays", NoOfPlays);
		GameObject.FindGameObjectWithTag ("ADM").GetComponent<HeyZapScript>().ShowInterstitial();
		SceneManager.LoadScene ("MommyCake");
	}
}
