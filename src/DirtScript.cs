/*
 * Fades the dirt while its VegScript's AllowWash holds, at half a unit of alpha per second, so
 * going from 1 to 0.1 takes about 1.8 s; it then reports OnDirtWashed and deactivates.
 */
using UnityEngine;

public class DirtScript : MonoBehaviour {

	[SerializeField] private GameObject Veg;
	float SpriteAlpha = 1f;


	void Start ()
	{
	
	}


	void Update ()
	{
		if (Veg.GetComponent<VegScript> ().AllowWash == true) 
		{
			gameObject.GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, SpriteAlpha);
			if (SpriteAlpha >= 0.1f) 
			{
				SpriteAlpha = Mathf.MoveTowards (SpriteAlpha, 0f, Time.deltaTime/2f);
			}
			else
			{
				Veg.GetComponent<VegScript>().OnDirtWashed();
				gameObject.SetActive (false);
			}
		}
	}
}
