/*
 * Starts a timed chain on click while the cake manager allows it: it records this tube's
 * BaseChoice and blocks other clicks. The base appears after 2.5 seconds and the tube moves back
 * one second later. After another 1.5 seconds all three tubes play Disable, and after one more
 * second OnTubesCompleted is called.
 */
using UnityEngine;

public class TubeScript : MonoBehaviour {

	[SerializeField] GameObject Base, LevelManager;
	[SerializeField] int BaseChoice;

	CakeLevelManagerScript CLMS;

	bool IsSoundOn;

	[SerializeField] AudioClip BaseClip, OnHit;

	[SerializeField] GameObject Tube1, Tube2;

	void Start () {
		
		CLMS = LevelManager.GetComponent<CakeLevelManagerScript> ();

	}

	void Update () {
	
	}

	void OnMouseDown() {

		if (CLMS.AllowClickOnTube) {
			
			// Cleared first so clicks on the other tubes are ignored from here on.
			CLMS.AllowClickOnTube = false;

			CLMS.BaseChoice = BaseChoice;

			gameObject.GetComponent<Animator> ().Play ("OnClicked");

			Invoke ("EnableBase", 2.5f);

			IsSoundOn = PlayerPrefs.GetInt ("Sound") == 1 ? true : false;

			if (IsSoundOn) {
				// One AudioSource plays both sounds by swapping its clip before each play.
				gameObject.GetComponent<AudioSource>().clip = OnHit;
				gameObject.GetComponent<AudioSource>().Play();
			}
		}
	}

	void EnableBase() {

		Base.SetActive (true);
		Invoke ("MoveBack", 1);

		IsSoundOn = PlayerPrefs.GetInt ("Sound") == 1 ? true : false;

		if (IsSoundOn) {
			gameObject.GetComponent<AudioSource>().clip = BaseClip;
			gameObject.GetComponent<AudioSource>().Play();
		}
	}

	void MoveBack() {
		
		gameObject.GetComponent<Animator> ().Play ("MoveBack");

		Invoke ("OnCompleted", 1.5f);

	}

	void OnCompleted() {

		gameObject.GetComponent<Animator> ().Play ("Disable");

		Tube1.GetComponent<Animator> ().Play ("Disable");
		Tube2.GetComponent<Animator> ().Play ("Disable");

		Invoke ("DisableTubes", 1);

	}

	void DisableTubes() {

		CLMS.OnTubesCompleted ();

	}

}
