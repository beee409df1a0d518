/*
 * Runs one Shapes level as a chain of timed Invoke calls. Start picks RandomChoice and the five
 * characters, opens the drawer and plays the roller in. DisableRoller, called from outside, sends
 * the roller back, then the drawer closes and reopens with the chosen shape set and outlines. Ten
 * OnBiscuitSpawned calls close the drawer, swap the dough for the tray and place three characters.
 * Five OnCharacterFinished calls show particles, then GoBack counts the play and returns to
 * MainMenu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ShapesLevelManagerScript : MonoBehaviour 
{
	[SerializeField]
	private GameObject Drawer;

	[SerializeField]
	private GameObject Roller;

	[SerializeField]
	private GameObject Tray;

	[SerializeField]
	private GameObject Dough;

	[SerializeField]
	private GameObject[] ShapeCombinations;

	[SerializeField]
	private GameObject[] Outlines;

	[SerializeField]
	private GameObject[] Characters;

	[SerializeField]
	private GameObject[] Particles;

	/// <summary>
	/// Filled by SelectCharacters and placed in order by EnableCharacters through CharCounter.
	/// </summary>
	public GameObject[] SelectedChar = new GameObject[5];

	/// <summary>
	/// Becomes true in DisableDrawer once the first three characters are out.
	/// </summary>
	public bool AllowBMove;

	private bool IsSoundOn;

	private bool IsMusicOn;

	private int BiscuitCounter;

	private int RandomChoice;

	private int CharCounter = 0;

	private float CharPosX;

	private int CharFinished;

	private void Start () 
	{
		GameObject.FindGameObjectWithTag("ADM").GetComponent<HeyZapScript>().ShowBannerOnTop();

		IsMusicOn = PlayerPrefs.GetInt("Music") == 1 ? true : false;

		if(IsMusicOn)
		{
			Camera.main.gameObject.GetComponent<AudioSource>().Play();
		}
		else
		{
			Camera.main.gameObject.GetComponent<AudioSource>().Pause();
		}

		// The integer overload excludes 5, giving 0 to 4. The result also indexes
		// ShapeCombinations and Outlines, which need at least five entries each.
		RandomChoice = Random.Range(0,5);

		SelectCharacters();

		Invoke("EnableDrawer",1f);
	}

	/// <summary>
	/// Each choice is a fixed set of five, and index 7 is used, so Characters needs at least eight
	/// entries.
	/// </summary>
	private void SelectCharacters()
	{
		if(RandomChoice == 0)
		{
			SelectedChar[0] = Characters[0];
			SelectedChar[1] = Characters[1];
			SelectedChar[2] = Characters[2];
			SelectedChar[3] = Characters[3];
			SelectedChar[4] = Characters[4];
		}
		else if(RandomChoice == 1)
		{
			SelectedChar[0] = Characters[3];
			SelectedChar[1] = Characters[4];
			SelectedChar[2] = Characters[5];
			SelectedChar[3] = Characters[6];
			SelectedChar[4] = Characters[7];
		}
		else if(RandomChoice == 2)
		{
			SelectedChar[0] = Characters[0];
			SelectedChar[1] = Characters[2];
			SelectedChar[2] = Characters[4];
			SelectedChar[3] = Characters[6];
			SelectedChar[4] = Characters[3];
		}
		else if(RandomChoice == 3)
		{
			SelectedChar[0] = Characters[1];
			SelectedChar[1] = Characters[5];
			SelectedChar[2] = Characters[7];
			SelectedChar[3] = Characters[2];
			SelectedChar[4] = Characters[3];
		}
		else if(RandomChoice == 4)
		{
			SelectedChar[0] = Characters[0];
			SelectedChar[1] = Characters[2];
			SelectedChar[2] = Characters[1];
			SelectedChar[3] = Characters[6];
			SelectedChar[4] = Characters[7];
		}
	}
	
	private void EnableDrawer()
	{
		Drawer.GetComponent<Animator>().Play("Drawer_Open");
		Invoke("EnableRoller",1);
	}

	private void CloseDrawer()
	{
		// Sorting order -85 puts the roller back behind, undoing the -40 set in EnableRoller.
		Roller.GetComponent<SpriteRenderer>().sortingOrder = -85;

		Drawer.GetComponent<Animator>().Play("Drawer_Close");
		Invoke("OpenShapesDrawer",1);
	}

	private void EnableRoller()
	{
		Roller.GetComponent<SpriteRenderer>().sortingOrder = -40;

		Roller.GetComponent<Animator>().Play("RollerMove");
	}

	public void DisableRoller()
	{
		// Turns the Animator back on, because RollerScript disables it after the intro.
		Roller.GetComponent<Animator>().enabled = true;
		Roller.GetComponent<Animator>().Play("RollerMoveBack");

		Invoke("CloseDrawer",1);
	}

	private void OpenShapesDrawer()
	{
		Roller.SetActive(false);

		ShapeCombinations[RandomChoice].SetActive(true);

		Drawer.GetComponent<Animator>().Play("Drawer_Open");
		Invoke("EnableOutlines",0.5f);
	}

	private void EnableOutlines()
	{
		Outlines[RandomChoice].SetActive(true);
	}

	public void OnBiscuitSpawned()
	{
		BiscuitCounter++;
		// The check is for equality, so only the tenth spawn schedules the close, and later spawns
		// do not repeat it.
		if(BiscuitCounter == 10)
		{
			Invoke("CloseShapesDrawer",1);
		}
	}

	private void CloseShapesDrawer()
	{
		Drawer.GetComponent<Animator>().Play("Drawer_Close");
		Dough.SetActive(false);
		Tray.SetActive(true);

		Invoke("DisableDrawer",0.5f);
	}

	private void DisableDrawer()
	{
		Drawer.SetActive(false);

		// Places characters at x -5, 0 and 5. The other two come from later EnableCharacters
		// calls.
		EnableCharacters(-5f);

		EnableCharacters(0f);

		EnableCharacters(5f);

		AllowBMove = true;
	}

	public void EnableCharacters(float PosX)
	{
		// Calls after the fifth character are ignored. The first call puts SelectedChar[0] at (-5,
		// -2.2) and moves CharCounter to 1.
		if(CharCounter < 5)
		{
			SelectedChar[CharCounter].transform.position = new Vector2(PosX,-2.2f);
			SelectedChar[CharCounter].SetActive(true);

			CharCounter++;
		}
	}

	public void OnCharacterFinished()
	{
		CharFinished++;
		// Only the fifth finish schedules particles after one second and plays the win sound.
		if(CharFinished == 5)
		{
			Invoke("ShowEndParticles",1f);

			IsSoundOn = PlayerPrefs.GetInt("Sound") == 1 ? true : false;
			if(IsSoundOn)
			{
				gameObject.GetComponent<AudioSource>().Play();
			}
		}
	}

	private void ShowEndParticles()
	{
		// The integer range gives 0 to 5, so Particles needs six entries; each is spawned below
		// the centre and tilted -90 degrees about x.
		Instantiate(Particles[Random.Range(0,6)],new Vector2(0,-6.5f),Quaternion.Euler(-90f,0f,0f));

		Invoke("GoBack",5);
	}

	public void GoBack()
	{
		// Adds to the play counter that the main menu checks for its rate prompt. LoadFromPrevious
		// 1 makes the menu open level selection.
		int NoOfPlays = PlayerPrefs.GetInt("NoOfPlays");

		NoOfPlays++;
		PlayerPrefs.SetInt("NoOfPlays",NoOfPlays);

		GameObject.FindGameObjectWithTag("ADM").GetComponent<HeyZapScript>().ShowInterstitial();

		PlayerPrefs.SetInt("LoadFromPrevious",1);
		SceneManager.LoadScene("MainMenu");
	}

	/// <summary>
	/// Counts a play like GoBack but leaves LoadFromPrevious untouched and reloads the Shapes
	/// scene.
	/// </summary>
	public void Restart()
	{
		int NoOfPlays = PlayerPrefs.GetInt("NoOfPlays");
		NoOfPlays++;
		PlayerPrefs.SetInt("NoOfPlays",NoOfPlays);

		GameObject.FindGameObjectWithTag("ADM").GetComponent<HeyZapScript>().ShowInterstitial();

		SceneManager.LoadScene("Shapes");
	}
}
