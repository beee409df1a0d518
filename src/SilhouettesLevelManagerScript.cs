using UnityEngine;
using UnityEngine.SceneManagement;

public class SilhouettesLevelManagerScript : MonoBehaviour {

   // For Veggies
   [SerializeField]
   private GameObject Hand, Boy;
   [SerializeField]
   private GameObject[] Veggies;
   private GameObject Temp;
   [SerializeField]
   private GameObject[] Placeholders;
   private int VegCount=0;

    // For Music
    private bool IsSoundOn, IsMusicOn;

    // For Particles
    [SerializeField]
    private GameObject[] Particles;

	// Use this for initialization
	void Start () {

		//Show Banner
		GameObject.FindGameObjectWithTag ("ADM").GetComponent<HeyZapScript> ().ShowBannerOnTop ();

		//Set Placeholder
		GenerateRandom();

		// Generate First Veg
		SpawnVeg ();

        // Set Music bool
        IsMusicOn = (PlayerPrefs.GetInt("Music") == 1) ? true : false;

        // Play / Pause Music based on PlayerPrefs Setting
        if (IsMusicOn)
        {
            Camera.main.gameObject.GetComponent<AudioSource>().Play();
        }
        else
        {
            Camera.main.gameObject.GetComponent<AudioSource>().Pause();
        }

        // Disable Water Particles
        GameObject.FindGameObjectWithTag("WaterParticles").GetComponent<ParticleSystem>().Stop();
	}

    // For Random Indexes
    int[] VegIndex = {0,1,2,3,4,5,6,7,8,9,10,11};
	/// <summary>
	/// Shuffles VegIndex and Placeholders, then dresses the outlines. This must run before
	/// SpawnVeg, which reads both arrays by VegCount.
	/// </summary>
	void GenerateRandom()
	{
		//For Veg Index
		for( int i = VegIndex.Length -1; i > 0; i--)
		{
			// The int overload of Random.Range excludes its max, so i + 1 lets a slot keep its own
			// entry.
			int j = Random.Range(0,i + 1);
			
			int temp = VegIndex[i];
			VegIndex[i]=VegIndex[j];
			VegIndex[j] = temp;
		}
		
		//For Placeholders
		for( int i = Placeholders.Length -1; i > 0; i--)
		{
			int j = Random.Range(0,i + 1);
			
			GameObject temp = Placeholders[i];
			Placeholders[i]=Placeholders[j];
			Placeholders[j] = temp;
		}

		SetPlaceHolders ();
	}

	/// <summary>
	/// The veg at VegCount gets Placeholders[VegCount], whose sprite SetPlaceHolders took from
	/// Veggies[VegIndex[VegCount]], so each piece meets its own outline.
	/// </summary>
	void SpawnVeg()
	{
		// Spawn Veg Based on Count
        Temp = Instantiate(Veggies[VegIndex[VegCount]], new Vector2(Hand.transform.position.x + 1.0f, Hand.transform.position.y - 1.1f), Quaternion.identity);
        Temp.transform.localScale = new Vector2(1.0f, 1.0f);
        Temp.transform.SetParent(Hand.transform);
		// Pass Proper Placeholder to Veg object
		AssignPlaceholders (VegCount);
		VegCount++;
		Invoke ("EnableHand", 1.0f);
	}

	/// <summary>
	/// Only the first three shuffled entries are used, so Placeholders needs at least three items
	/// and Veggies needs every index in VegIndex (0 to 11).
	/// </summary>
	void SetPlaceHolders()
	{
		// SET VEG Placeholders randomly
		for (int i = 0; i < 3; i++) 
		{
			Placeholders[i].GetComponent<SpriteRenderer>().sprite = Veggies[VegIndex[i]].GetComponent<SpriteRenderer>().sprite;
            // Grey at alpha 100 of 255 (about 40%) turns the veg sprite into a shadow outline.
            Placeholders[i].GetComponent<SpriteRenderer>().color = new Color32(155, 155, 155, 100);
            // The scale goes on the parent so the outline matches the size of its veg prefab.
            Placeholders[i].transform.parent.localScale = Veggies[VegIndex[i]].transform.localScale;
        }
	}

	void AssignPlaceholders(int Index)
	{
		// Assign Unique Placeholder for Every Veg
		Temp.GetComponent<VegScript>().PlaceHolder = Placeholders[Index];
	}

	public void EnableHand()
	{
		Hand.SetActive (true);
	}

	//This code is called after the Veg has been cleaned and washed
	public void OnVegCleaned()
	{
		Boy.SetActive (true);
	}

	//This code is called after the Veg has been placed properly
	public void OnVegPlaced()
	{
		// SpawnVeg has already incremented VegCount, so it reaches 3 only after the third veg is
		// placed.
		if (VegCount < 3) 
		{
			Invoke("BoyMoveBack" , 1.0f);
		} 
		else 
		{
            // Animate placeholders and play sound
            Invoke("AnimateAllPlaceHolders", 1.0f);
		}
	}

	void BoyMoveBack()
	{
		Boy.GetComponent<Animator> ().Play ("BoyMoveBack");
		Invoke ("DisableBoy", 1.0f);
	}

	/// <summary>
	/// This ends the chain: placed, then 1 s to BoyMoveBack, 1 s to here, then 1 s more to
	/// EnableHand for the next veg.
	/// </summary>
	void DisableBoy()
	{
		SpawnVeg ();
		Boy.SetActive (false);
	}


	//This code is called after all veggies have been placed
	void AnimateAllPlaceHolders()
	{
		for (int i = 0; i < 3; i++) 
		{
			Placeholders[i].GetComponent<Animator>().Play("POnLevelComplete");
		}
        // SET Sound Bool
        IsSoundOn = (PlayerPrefs.GetInt("Sound") == 1) ? true : false;

        // Play Sound based on PlayerPrefs Setting
        if (IsSoundOn)
        {
            gameObject.GetComponent<AudioSource>().Play();
        }

        // Spawn Particles
        Invoke("ShowEndParticles", 1.0f);
    }


    void ShowEndParticles()
    {
        // The int Random.Range(0, 6) picks 0 to 5, so Particles needs at least six entries.
        Instantiate(Particles[Random.Range(0, 6)], new Vector2(0.0f, -6.5f), Quaternion.Euler(-90.0f,0.0f,0.0f));
        // Go back to Main Menu
        Invoke("GoBack", 5);
    }

	// Go Back To Main Menu
	public void GoBack()
	{
		// Add No Of plays in PlayerPrefs
		int NoOfPlays = PlayerPrefs.GetInt ("NoOfPlays");
		NoOfPlays++;
		PlayerPrefs.SetInt ("NoOfPlays", NoOfPlays);
		//Show Interstitial
		GameObject.FindGameObjectWithTag ("ADM").GetComponent<HeyZapScript> ().ShowInterstitial ();
		// Only GoBack sets this flag. Restart reloads the level without it.
		PlayerPrefs.SetInt ("LoadFromPrevious", 1);
		SceneManager.LoadScene ("MainMenu");
	}

	// Go To Starting Level
	public void Restart()
	{
		// Add No Of plays in PlayerPrefs
		int NoOfPlays = PlayerPrefs.GetInt ("NoOfPlays");
		NoOfPlays++;
		PlayerPrefs.SetInt ("NoOfPlays", NoOfPlays);
		//Show Interstitial
		GameObject.FindGameObjectWithTag ("ADM").GetComponent<HeyZapScript> ().ShowInterstitial ();
		SceneManager.LoadScene ("Silhouettes");
	}

}
