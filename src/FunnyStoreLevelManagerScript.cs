/*
 * Sets up and runs the store scene. It shuffles the fruit prefab indices and the placeholders,
 * spawns three fruit kinds in three sizes into the cart, and pairs each spawned fruit with one
 * placeholder that shows a dim copy of its sprite. FruitScript reports each placement; the ninth
 * plays the win sound, spawns a random particle effect, animates every placeholder after 2 s and
 * returns to the main menu after 5 s. Music follows the Music pref, and leaving or restarting
 * bumps NoOfPlays and shows an interstitial.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class FunnyStoreLevelManagerScript : MonoBehaviour {

	[SerializeField] private GameObject Cart;
	[SerializeField] private GameObject[] Fruits,Placeholders;

	GameObject Temp;
	int FruitCount;
	/// <summary>
	/// Holds the twelve prefab indices that GenerateRandom shuffles; only the first three are used
	/// after the shuffle.
	/// </summary>
	int[] FruitIndex = {0,1,2,3,4,5,6,7,8,9,10,11};
	[SerializeField] private GameObject[] Particles;
	[SerializeField] private GameObject ButtonRestart;
	bool IsSoundOn,IsMusicOn;
	void Start () 
	{
		GameObject.FindGameObjectWithTag ("ADM").GetComponent<HeyZapScript>().ShowBannerOnTop();
		GenerateRandom ();
		SpawnFruits ();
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

	void GenerateRandom()
	{
		for (int t = FruitIndex.Length - 1; t > 0; t--) 
		{
			// Range excludes its max, so t + 1 lets an item stay in place and the shuffle is
			// uniform.
			int r = Random.Range (0, t + 1);
			int tmp =  FruitIndex[t];
			FruitIndex[t] = FruitIndex[r];
			FruitIndex[r] = tmp;

		}

		// Shuffling the placeholders too means each fruit's target slot changes from play to play.
		for (int t = Placeholders.Length - 1; t > 0; t--) 
		{
			int r = Random.Range (0, t + 1);
			GameObject tmp = Placeholders[t];
			Placeholders[t] = Placeholders[r];
			Placeholders[r] = tmp;

		}

	}

	/// <summary>
	/// Fruits FruitIndex 0, 1 and 2 each appear three times: at scale 0.65 within 1 unit left of
	/// the cart, at 0.55 up to 2 units right, and at 0.45 from 2 to 3.5 units right, all 1 unit
	/// below it. Placeholders 0 to 8 receive them in that order.
	/// </summary>
	void SpawnFruits()
	{
		Temp = Instantiate (Fruits[FruitIndex[0]], new Vector2 (Cart.transform.position.x + Random.Range (-1f, 0f), (Cart.transform.position.y) - 1f), Quaternion.identity);
		Temp.transform.localScale = new Vector2 (0.65f, 0.65f);
		Temp.transform.SetParent (Cart.transform);
		AssignPlaceholders (0);
		Temp = Instantiate (Fruits[FruitIndex[1]], new Vector2 (Cart.transform.position.x + Random.Range (-1f, 0f), (Cart.transform.position.y) - 1f), Quaternion.identity);
		Temp.transform.localScale = new Vector2 (0.65f, 0.65f);
		Temp.transform.SetParent (Cart.transform);
		AssignPlaceholders (1);
		Temp = Instantiate (Fruits[FruitIndex[2]], new Vector2 (Cart.transform.position.x + Random.Range (-1f, 0f), (Cart.transform.position.y) - 1f), Quaternion.identity);
		Temp.transform.localScale = new Vector2 (0.65f, 0.65f);
		Temp.transform.SetParent (Cart.transform);
		AssignPlaceholders (2);

		Temp = Instantiate (Fruits[FruitIndex[0]], new Vector2 (Cart.transform.position.x + Random.Range (0f, 2f), (Cart.transform.position.y) - 1f), Quaternion.identity);
		Temp.transform.localScale = new Vector2 (0.55f, 0.55f);
		Temp.transform.SetParent (Cart.transform);
		AssignPlaceholders (3);
		Temp = Instantiate (Fruits[FruitIndex[1]], new Vector2 (Cart.transform.position.x + Random.Range (0f, 2f), (Cart.transform.position.y) - 1f), Quaternion.identity);
		Temp.transform.localScale = new Vector2 (0.55f, 0.55f);
		Temp.transform.SetParent (Cart.transform);
		AssignPlaceholders (4);
		Temp = Instantiate (Fruits[FruitIndex[2]], new Vector2 (Cart.transform.position.x + Random.Range (0f, 2f), (Cart.transform.position.y) - 1f), Quaternion.identity);
		Temp.transform.localScale = new Vector2 (0.55f, 0.55f);
		Temp.transform.SetParent (Cart.transform);
		AssignPlaceholders (5);

		Temp = Instantiate (Fruits[FruitIndex[0]], new Vector2 (Cart.transform.position.x + Random.Range (2f, 3.5f), (Cart.transform.position.y) - 1f), Quaternion.identity);
		Temp.transform.SetParent (Cart.transform);
		Temp.transform.localScale = new Vector2 (0.45f, 0.45f);
		AssignPlaceholders (6);
		Temp = Instantiate (Fruits[FruitIndex[1]], new Vector2 (Cart.transform.position.x + Random.Range (2f, 3.5f), (Cart.transform.position.y) - 1f), Quaternion.identity);
		Temp.transform.localScale = new Vector2 (0.45f, 0.45f);
		Temp.transform.SetParent (Cart.transform);
		AssignPlaceholders (7);
		Temp = Instantiate (Fruits[FruitIndex[2]], new Vector2 (Cart.transform.position.x + Random.Range (2f, 3.5f), (Cart.transform.position.y) - 1f), Quaternion.identity);
		Temp.transform.localScale = new Vector2 (0.45f, 0.45f);
		Temp.transform.SetParent (Cart.transform);
		AssignPlaceholders (8);
	}

	/// <summary>
	/// Works on Temp, so it must run right after each Instantiate; Index picks the placeholder for
	/// that fruit.
	/// </summary>
	void AssignPlaceholders(int Index)
	{
		Temp.GetComponent<FruitScript> ().PlaceHolder = Placeholders [Index];
		// Removing the Rigidbody2D keeps physics from moving the fruit.
		Destroy (Temp.GetComponent<Rigidbody2D> ());
		Temp.transform.rotation = Quaternion.Euler (0, 0, 0);
		Placeholders [Index].GetComponent<SpriteRenderer> ().sprite = Temp.GetComponent<SpriteRenderer> ().sprite;
		// The gray, about 40% opaque tint marks the empty slot; FruitScript sets it to opaque
		// white on placement.
		Placeholders [Index].GetComponent<SpriteRenderer> ().color = new Color32 (155, 155, 155, 100);
		// The placeholder's parent takes the fruit's scale so the outline matches that fruit's
		// size.
		Placeholders [Index].transform.parent.localScale = Temp.transform.localScale;
	}

	public void OnFruitPlaced()
	{
		FruitCount++;
		// Nine matches the number of fruits SpawnFruits creates, so the level ends with the last
		// placement.
		if (FruitCount == 9) 
		{
			Instantiate (Particles[Random.Range(0,6)], new Vector2 (0f, -6.5f), Quaternion.Euler(-90f, 0f , 0f));
			Invoke ("GoBack",5f);
			IsSoundOn = PlayerPrefs.GetInt("Sound") == 1 ? true : false;
			if (IsSoundOn) 
			{
				gameObject.GetComponent<AudioSource> ().Play ();
			}
			// The placeholders animate at 2 s, before GoBack leaves the scene at 5 s.
			Invoke ("AnimateAll", 2f);
		}
	}

	public void AnimateAll()
	{
		// Loops over the first nine placeholders, the ones assigned in SpawnFruits.
		for (int t = 0; t < 9; t++)
		{
			Placeholders[t].transform.GetComponent<Animator> ().Play ("OnComplete");
		}
	}

	public void GoBack()
	{
		int NoOfPlays = PlayerPrefs.GetInt ("NoOfPlays");
		NoOfPlays++;
		PlayerPrefs.SetInt ("NoOfPlays", NoOfPlays);
		GameObject.FindGameObjectWithTag ("ADM").GetComponent<HeyZapScript>().ShowInterstitial();
		// Only GoBack sets LoadFromPrevious; Restart reloads the store scene without it.
		PlayerPrefs.SetInt ("LoadFromPrevious", 1);
		SceneManager.LoadScene ("MainMenu");
	}

	public void Restart()
	{
		int NoOfPlays = PlayerPrefs.GetInt ("NoOfPlays");
		NoOfPlays++;
		PlayerPrefs.SetInt ("NoOfPlays", NoOfPlays);
		GameObject.FindGameObjectWithTag ("ADM").GetComponent<HeyZapScript>().ShowInterstitial();
		SceneManager.LoadScene ("FunnyStore");
	}
}
