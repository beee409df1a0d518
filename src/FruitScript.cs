/*
 * Lets a fruit be dragged to its assigned PlaceHolder. Within 0.5 units it snaps there, the
 * placeholder turns opaque and jumps, the level manager is notified and the fruit deactivates.
 * Releasing elsewhere sends it back to where the drag began.
 */
using UnityEngine;

public class FruitScript : MonoBehaviour {

	public GameObject PlaceHolder;
	GameObject LevelManager;
	bool MoveBack, AllowMove, IsFirstClick,IsPlaced,IsSoundOn;
	Vector2 TargetPos;
	
	void Start ()
	{
		LevelManager = GameObject.FindGameObjectWithTag ("LevelManager");
		// IsFirstClick stays false until StartGame runs, so clicks are ignored for the first 4 s.
		Invoke ("StartGame", 4f);
	}

	void StartGame()
	{
		IsFirstClick = true;
	}
	
	void Update () 
	{
		
		if (AllowMove == true) 
		{
			Ray MouseRay = Camera.main.ScreenPointToRay (Input.mousePosition);

			transform.position = new Vector3 (MouseRay.origin.x, MouseRay.origin.y, -1);

			if (Vector2.Distance (transform.position, PlaceHolder.transform.position) <= 0.5f  && AllowMove == true)
			{
				transform.position = PlaceHolder.transform.position;
				IsPlaced = true;
				IsFirstClick = false;
				MoveBack = false;
				AllowMove = false;
				LevelManager.GetComponent<FunnyStoreLevelManagerScript> ().OnFruitPlaced ();
				IsSoundOn = PlayerPrefs.GetInt("Sound") == 1 ? true : false;
				if (IsSoundOn) 
				{
					gameObject.GetComponent<AudioSource> ().Play ();
				}

				PlaceHolder.GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 1f);
				PlaceHolder.GetComponent<Animator> ().Play ("Jump");
				gameObject.SetActive (false);

			}
		}

		if (Input.GetMouseButtonUp (0) && AllowMove == true && IsPlaced == false) 
		{
			MoveBack = true;
			AllowMove = false;
		}

		if (MoveBack == true) 
		{
			// Within 0.1 the fruit snaps to its start and the return ends, so the next drag is not
			// pulled back.
			if (Vector2.Distance (transform.position, TargetPos) >= 0.1f) 
			{
				transform.position = Vector2.MoveTowards (transform.position, TargetPos, 10f * Time.deltaTime);
			}
			else
			{
				MoveBack = false;
				IsFirstClick = true;
				transform.position = TargetPos;
			}
		}
	}

	void OnMouseDown()
	{
		
		// IsFirstClick stays cleared until a return ends, so a click during the return cannot
		// start a new drag.
		if ( IsFirstClick == true)
		{
			IsFirstClick = false;
			if (AllowMove == false) 
			{
				AllowMove = true;
				// The start position is taken at click time, and this is where a release returns
				// the fruit.
				TargetPos = transform.position;
			}
		}
	}

}
