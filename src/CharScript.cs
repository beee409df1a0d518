/*
 * Counts biscuits with this object's tag entering its trigger. After the second it plays CharDown
 * and, 1 s later, asks the level manager for a new character and deactivates itself.
 */
using UnityEngine;

public class CharScript : MonoBehaviour {

	int BiscuitsCollected;
	ShapesLevelManagerScript SLMS;
	bool IsSoundOn;
	void Start () 
	{
		SLMS = GameObject.FindGameObjectWithTag ("LevelManager").GetComponent<ShapesLevelManagerScript> ();
	}

	void Update () 
	{
	
	}

	void OnTriggerEnter2D(Collider2D Hit)
	{
		if (Hit.tag == gameObject.tag) 
		{
			BiscuitsCollected++;
			if (BiscuitsCollected == 2) 
			{
				// Sound still plays for every match, including the second, since the delayed calls
				// run separately.
				Invoke ("DisableChar", 0.5f);
			}

			IsSoundOn = PlayerPrefs.GetInt("Sound") == 1 ? true : false;
			if (IsSoundOn) 
			{
				gameObject.GetComponent<AudioSource> ().Play ();
			}
		}
	}

	void DisableChar()
	{
		gameObject.GetComponent<Animator> ().Play ("CharDown");
		Invoke ("EnableNewCharacter", 1f);
	}

	void EnableNewCharacter()
	{
		SLMS.EnableCharacters (transform.position.x);	
		SLMS.OnCharacterFinished ();
		gameObject.SetActive (false);


	}
}
