/*
 * Rolls dough in stages: each Roller trigger hit cross-fades 0.2 alpha from this sprite to
 * SecondDough, and the sixth hit advances to the next sprite pair. After three rounds it stops the
 * roller, tells the level manager and plays a sound.
 */
using UnityEngine;

public class DoughScript : MonoBehaviour {

	[SerializeField] private GameObject SecondDough;
	[SerializeField] private Sprite[] DoughSprites;
	int Numofhit,Counter;
	float SpriteAlpha, NegSpriteAlpha;
	bool IsSoundOn;
	ShapesLevelManagerScript SLMS;
	void Start () 
	{
		NegSpriteAlpha = 1;
		SLMS = GameObject.FindGameObjectWithTag ("LevelManager").GetComponent<ShapesLevelManagerScript> ();
	}
	
	void Update () 
	{
	}

	void OnTriggerEnter2D(Collider2D Hit)
	{
		if (Hit.tag == "Roller") 
		{
			Numofhit++;
			// Five hits take the alphas from 1 and 0 to 0 and 1. Counter 1 and 2 show DoughSprites
			// 1 and 2, so the array needs at least three entries.
			if (Numofhit > 5) 
			{
				Counter++;
				if (Counter < 3) 
				{
					gameObject.GetComponent<SpriteRenderer> ().sprite = DoughSprites [Counter];
					gameObject.GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 1f);
					SecondDough.GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 0f);
					if (Counter < 2) 
					{
						SecondDough.GetComponent<SpriteRenderer> ().sprite = DoughSprites [Counter + 1];
					}
				}
				else
				{
					Hit.GetComponent<RollerScript> ().DisableMoveMent ();
					SLMS.DisableRoller ();
					IsSoundOn = PlayerPrefs.GetInt("Sound") == 1 ? true : false;
					if (IsSoundOn) 
					{
						gameObject.GetComponent<AudioSource> ().Play ();
					}
				}
				Numofhit = 0;
				SpriteAlpha = 0;
				NegSpriteAlpha = 1;
			}
			else
			{
				SpriteAlpha += 0.2f;
				NegSpriteAlpha -= 0.2f;
				gameObject.GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, NegSpriteAlpha);
				SecondDough.GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, SpriteAlpha);

			}
		}
	}
}
