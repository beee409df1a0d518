/*
 * Activates DecorationItems 0 through 7 every half second, eight in all, so the array needs eight
 * entries; a sound plays each time when Sound is 1.
 */
using UnityEngine;

public class TubeDecorationsScript : MonoBehaviour {

	[SerializeField] GameObject[] DecorationItems;
	int Counter;

	bool IsSoundOn;

	void Start () {
		EnableDecorationItems ();
	}
	
	void Update () {
	
	}

	void EnableDecorationItems() {

		if (Counter <= 7) {
			DecorationItems [Counter].SetActive (true);

			Counter++;

			IsSoundOn = PlayerPrefs.GetInt ("Sound") == 1 ? true : false;

			if (IsSoundOn) {
				
				gameObject.GetComponent<AudioSource>().Play();
			}

			Invoke ("EnableDecorationItems", 0.5f);
		}

	}
}
