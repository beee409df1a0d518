/*
 * Handles the decorating tube. A click, allowed once through CLMS.AllowClickOnDTube, plays the
 * press animation and sound, then shows decorations after 0.5 s. It plays Disable on all three
 * tubes 5 s later, and 1 s after that it reports OnDTubesCompleted.
 */
using UnityEngine;

public class DesignerTubeScript : MonoBehaviour {

	[SerializeField] private GameObject TubeDecorations,LevelManager;
	CakeLevelManagerScript CLMS;
	bool IsSoundOn;
	[SerializeField] private GameObject Tube1,Tube2;
	
	void Start ()
	{
		CLMS = LevelManager.GetComponent<CakeLevelManagerScript>();
	}

	void Update ()
	{	
	}

	void OnMouseDown()
	{
		if (CLMS.AllowClickOnDTube == true) 
		{
			// Clearing the shared flag first makes repeat clicks do nothing.
			CLMS.AllowClickOnDTube = false;
			gameObject.GetComponent<Animator> ().Play ("DTubePressed");
			Invoke ("EnableDecorations",0.5f);
			IsSoundOn = PlayerPrefs.GetInt("Sound") == 1 ? true : false;
			if (IsSoundOn) 
			{
				gameObject.GetComponent<AudioSource> ().Play ();
			}
		}
	}

	void EnableDecorations()
	{
		TubeDecorations.SetActive (true);
		Invoke ("OnCompleted",5f);
	}

	void OnCompleted()
	{
		gameObject.GetComponent<Animator> ().Play ("Disable");
		Tube1.GetComponent<Animator> ().Play ("Disable");
		Tube2.GetComponent<Animator> ().Play ("Disable");
		Invoke ("DisableTubes", 1f);
	}

	void DisableTubes()
	{
		CLMS.OnDTubesCompleted ();
	}
}
