/*
 * Lets the player drag a biscuit once the level manager sets AllowBMove. A click records the
 * start, the biscuit follows the mouse, and release sends it back at 20 units per second. Touching
 * a trigger with the same tag snaps it onto that object, disables its collider and drops it to y
 * -5 before deactivating it, with sound if the Sound pref is 1. AllowMoveBack lets other code
 * force the return.
 */
using UnityEngine;

public class BuiscuitScript : MonoBehaviour {

	bool MoveBack, AllowMove, IsFirstClick, AllowCollide, AllowFall, IsSoundOn;
	Vector2 TargetPos, FallTargetPos;
	ShapesLevelManagerScript SLMS;
	public int Index;
	bool CheckForMoveFlag,CheckForColliderFlag;

	void Start () 
	{
		AllowCollide = true;
		SLMS = GameObject.FindGameObjectWithTag ("LevelManager").GetComponent<ShapesLevelManagerScript> ();
	}

	void Update () 
	{
		// Each one-time flag runs once after AllowBMove turns true, enabling the collider and the
		// first click.
		if (CheckForColliderFlag == false && SLMS.AllowBMove == true) 
		{
			CheckForColliderFlag = true;
			gameObject.GetComponent<BoxCollider2D> ().enabled = true;
		}
		if (CheckForMoveFlag == false && SLMS.AllowBMove == true) {
			CheckForMoveFlag = true;
			IsFirstClick = true;
		}
		if (AllowMove == true) 
		{
			Ray MouseRay = Camera.main.ScreenPointToRay (Input.mousePosition);

			transform.position = new Vector3 (MouseRay.origin.x, MouseRay.origin.y, -1);
		}
		if (Input.GetMouseButtonUp (0) && AllowMove == true) 
		{
			MoveBack = true;
			AllowMove = false;
		}
		if (MoveBack == true) 
		{
			if (Vector2.Distance (transform.position, TargetPos) >= 0.1f) 
			{
				transform.position = Vector2.MoveTowards (transform.position, TargetPos, 20f * Time.deltaTime);
			}
			else
			{
				MoveBack = false;
				AllowCollide = true;
				IsFirstClick = true;
				transform.position = TargetPos;
			}
		}

		if (AllowFall == true) 
		{
			if (Vector2.Distance (transform.position, FallTargetPos) >= 0.1f) 
			{
				transform.position = Vector2.MoveTowards (transform.position, FallTargetPos, 10f * Time.deltaTime);
			}
			else
			{
				gameObject.SetActive (false);
			}
		}
	}

	public void AllowMoveBack()
	{
		MoveBack = true;
		AllowMove = false;
		IsFirstClick = true;
	}

	void OnMouseDown()
	{
		if ( IsFirstClick == true)
		{
			IsFirstClick = false;
			if (AllowMove == false) 
			{
				AllowMove = true;
				TargetPos = transform.position;
			}
		}
	}

	void OnTriggerEnter2D(Collider2D Hit)
	{
		// AllowCollide blocks a second match while falling; it is set again only when a return
		// ends.
		if (AllowCollide == true && Hit.tag == gameObject.tag) 
		{
			AllowMove = false;
			MoveBack = false;
			AllowCollide = false;
			gameObject.transform.position = Hit.transform.position;
			// The fall keeps the matched x; the object is deactivated once it is within 0.1 of y
			// -5.
			FallTargetPos = new Vector2 (gameObject.transform.position.x, -5f);
			gameObject.GetComponent<BoxCollider2D> ().enabled = false;
			AllowFall = true;

			IsSoundOn = PlayerPrefs.GetInt("Sound") == 1 ? true : false;
			if (IsSoundOn) 
			{
				gameObject.GetComponent<AudioSource> ().Play ();
			}

		}
	}
}
