/*
 * Runs two rounds of a sorting game: it shuffles ten item kinds, gives the first two kinds to two
 * trucks, and brings the trucks in one second apart. It then spawns six items that alternate
 * between those two kinds. Trucks call OnTruckFinished; once both have three matches, the shutter
 * opens, the trucks leave and the shutter closes. After round one everything is reset and
 * reshuffled; after round two, particles play and the main menu loads. Each step starts the next
 * through Invoke by method name, so renaming a method silently breaks the chain.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SortingLevelManagerScript : MonoBehaviour {

	bool IsSoundOn;
	bool IsMusicOn;

	/// <summary>
	/// The ten kinds index both Items and ItemIcons, so each array needs at least ten entries;
	/// after shuffling, entries 0 and 1 are the kinds for truck 1 and truck 2.
	/// </summary>
	int[] ItemIndex = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 };
	/// <summary>
	/// ItemChoice flips between 0 and 1 to alternate kinds; ItemCount counts spawns in the current
	/// round and picks the placeholder slot; RoundsCompleted counts shutter closes.
	/// </summary>
	int ItemChoice, ItemCount, RoundsCompleted;

	bool Truck1Finished, Truck2Finished;

	[SerializeField] GameObject[] Items;
	[SerializeField] GameObject[] Placeholders;
	[SerializeField] GameObject[] Particles;
	[SerializeField] Sprite[] ItemIcons;
	[SerializeField] GameObject Shutter;
	[SerializeField] GameObject Truck1, Truck2;
	[SerializeField] GameObject Truck1Icon, Truck2Icon;

	void Start () {

		// FindGameObjectWithTag returns null when no object has the ADM tag, so the scene needs
		// one carrying this component or Start throws here.
		GameObject.FindGameObjectWithTag("ADM").GetComponent<HeyZapScript>().ShowBannerOnTop();

		// An unset Music key reads as 0, so music plays only when the stored value is exactly 1.
		IsMusicOn = PlayerPrefs.GetInt("Music") == 1 ? true : false;
		if (IsMusicOn) {
			
			Camera.main.gameObject.GetComponent<AudioSource>().Play();
		} else {
			
			Camera.main.gameObject.GetComponent<AudioSource>().Pause();
		}

		GenerateRandom();

	}

	void GenerateRandom() {

		// Random.Range with ints excludes the upper bound, so i + 1 lets an element stay in place;
		// the first two entries are always two different kinds.
		for(int i = ItemIndex.Length - 1; i > 0; i--)
		{
			int r = Random.Range(0, i + 1);
			int tmp = ItemIndex[i];
			ItemIndex[i] = ItemIndex[r];
			ItemIndex[r] = tmp;
		}

		Truck1Icon.GetComponent<SpriteRenderer>().sprite = ItemIcons[ItemIndex[0]];
		Truck2Icon.GetComponent<SpriteRenderer>().sprite = ItemIcons[ItemIndex[1]];

		// Icons for kinds 5 and up are drawn at 0.4 scale on the truck, the others at full scale.
		if (ItemIndex[0] >= 5) {

			Truck1Icon.transform.localScale = new Vector2 (0.4f, 0.4f);
		} else {

			Truck1Icon.transform.localScale = new Vector2 (1f, 1f);
		}

		if (ItemIndex[1] >= 5) {

			Truck2Icon.transform.localScale = new Vector2 (0.4f, 0.4f);
		} else {

			Truck2Icon.transform.localScale = new Vector2 (1f, 1f);
		}

		// Starts the timed chain StartTruck1, then StartTruck2 one second later, then SpawnItems
		// one second after that; ResetScene reruns it for round two.
		StartTruck1 ();

	}

	void StartTruck1() {

		// Set before activation because the truck compares this value with each item's TagToMatch
		// when the item enters its trigger.
		Truck1.GetComponent<TruckScript> ().TagToMatch = ItemIndex [0];
		Truck1.SetActive (true);

		Invoke ("StartTruck2", 1);

	}

	void StartTruck2() {

		Truck2.GetComponent<TruckScript> ().TagToMatch = ItemIndex [1];
		Truck2.SetActive (true);

		Invoke ("SpawnItems", 1);

	}

	void SpawnItems() {

		GameObject SpawnedItem;

		// Spawns go kind 0, kind 1, kind 0 and so on, so six spawns give three of each, exactly
		// the three each truck counts.
		if (ItemChoice == 0) {
			
			SpawnedItem = Instantiate (Items [ItemIndex [0]], new Vector2 (-8, -4), Quaternion.identity);
			// Each item gets its own slot Placeholders[ItemCount], so Placeholders needs at least
			// six entries.
			SpawnedItem.GetComponent<SortingItemScript> ().PlaceHolder = Placeholders [ItemCount];
			SpawnedItem.GetComponent<SortingItemScript> ().TagToMatch = ItemIndex [0];
			Placeholders [ItemCount].SetActive (true);
			ItemChoice = 1;

		} else if (ItemChoice == 1) {

			SpawnedItem = Instantiate (Items [ItemIndex [1]], new Vector2 (-8, -4), Quaternion.identity);
			SpawnedItem.GetComponent<SortingItemScript> ().PlaceHolder = Placeholders [ItemCount];
			SpawnedItem.GetComponent<SortingItemScript> ().TagToMatch = ItemIndex [1];
			Placeholders [ItemCount].SetActive (true);
			ItemChoice = 0;

		}

		// The slot starts where its item spawns, also in the second round.
		Placeholders [ItemCount].transform.position = new Vector2 (-8, -4);
		ItemCount++;

		// ItemCount runs 1 to 6 over the round, and the next spawn is skipped once it reaches 6.
		if (ItemCount < 6) {

			Invoke ("SpawnItems", 0.9f);
		}
	}

	public void OnTruckFinished(int Index) {

		// Index comes from the truck's serialized Index; any value other than 1 or 2 sets no flag.
		if (Index == 1) {
			Truck1Finished = true;
		}
		if (Index == 2) {
			Truck2Finished = true;
		}

		// Runs only when both trucks are done: the shutter opens, then the trucks move after one
		// second.
		if (Truck1Finished && Truck2Finished) {
			Shutter.GetComponent<Animator>().Play("ShutterOpen");
			Invoke("MoveTruck",1);
		}

	}

	void MoveTruck() {

		Truck1.GetComponent<TruckScript>().AllowMoveOnFinish();
		Truck2.GetComponent<TruckScript>().AllowMoveOnFinish();

		// The trucks have three seconds to drive toward x = -15 before the shutter closes.
		Invoke("CloseShutter",3);
	}

	void CloseShutter() {

		Shutter.GetComponent<Animator>().Play("ShutterClose");

		RoundsCompleted++;

		// The first close gives 1 and resets after one second; the second gives 2 and shows
		// particles after half a second.
		if (RoundsCompleted == 2) {

			Invoke("ShowEndParticles",0.5f);

		} else {
			Invoke("ResetScene",1);
		}

	}

	void ResetScene() {

		// Old items are destroyed and the trucks are deactivated before GenerateRandom, which
		// reactivates the trucks through StartTruck1.
		RemoveItems();
		Truck1.GetComponent<TruckScript>().ResetTruck();
		Truck2.GetComponent<TruckScript>().ResetTruck();

		// ItemChoice is not reset, but six flips leave it at 0, so round two again starts with
		// truck 1's kind.
		ItemCount = 0;

		Truck1Finished = false;
		Truck2Finished = false;

		GenerateRandom();

	}

	void RemoveItems() {

		// This local array hides the Items field; every object tagged Item must carry
		// SortingItemScript.
		GameObject[] Items = GameObject.FindGameObjectsWithTag("Item");

		foreach(GameObject Item in Items) {
			Item.GetComponent<SortingItemScript>().SelfDestroy();
		}

	}

	void ShowEndParticles() {

		// Random.Range(0,6) yields 0 to 5, so Particles needs at least six entries.
		Instantiate (Particles[Random.Range(0,6)], new Vector2 (0, -6.5f), Quaternion.Euler(-90,0,0));

		Invoke("GoBack",5);

	}

	public void GoBack() {

		// An unset key reads as 0, so the first stored count is 1.
		int PreviousCount = PlayerPrefs.GetInt ("NoOfPlays");

		PreviousCount++;

		PlayerPrefs.SetInt ("NoOfPlays", PreviousCount);

		GameObject.FindGameObjectWithTag("ADM").GetComponent<HeyZapScript>().ShowInterstitial();

		// The main menu reads this flag; the splash screen sets it back to 0.
		PlayerPrefs.SetInt("LoadFromPrevious", 1);

		SceneManager.LoadScene("MainMenu");
	}

	public void Restart() {

		int PreviousCount = PlayerPrefs.GetInt ("NoOfPlays");

		PreviousCount++;

		PlayerPrefs.SetInt ("NoOfPlays", PreviousCount);

		GameObject.FindGameObjectWithTag("ADM").GetComponent<HeyZapScript>().ShowInterstitial();

		// Counts a play and shows an interstitial, then reloads this level.
		SceneManager.LoadScene("Sorting");
	}
		
}
