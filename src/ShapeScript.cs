/*
 * Makes a draggable shape. A click picks it up and records its home position, and the shape
 * follows the pointer until the mouse is released, then glides home. Touching a trigger whose tag
 * equals the ObjectTag name snaps the shape onto that object, hides the object and plays the
 * Animator. Two seconds later the shape spawns a Buiscuit, reports to the level manager and
 * returns home.
 */
using UnityEngine;

public class ShapeScript : MonoBehaviour 
{
	[SerializeField]
	private GameObject Buiscuit;

	private bool MoveBack;

	public TagToCheck ObjectTag;

	private bool AllowMove;

	private bool IsFirstClick;

	/// <summary>
	/// Stays false from a match until the shape is home, so one trip can count only once.
	/// </summary>
	private bool AllowCollide;

	private bool IsSoundOn;

	private Vector2 TargetPos;

	private void Start () 
	{
		IsFirstClick = true;
		AllowCollide = true;
	}
	
	private void Update () 
	{
		if(AllowMove)
		{
			Ray TempRay = Camera.main.ScreenPointToRay(Input.mousePosition);

			transform.position = new Vector3(TempRay.origin.x,TempRay.origin.y,-1f);
		}

		if(Input.GetMouseButtonUp(0) && AllowMove)
		{
			MoveBack = true;
			AllowMove = false;
		}

		if(MoveBack)
		{
			// Moves at 20 units per second until within 0.1 of home, then snaps exactly and puts
			// the shape back at sorting order -85.
			if(Vector2.Distance(transform.position,TargetPos) >= 0.1f)
			{
				transform.position = Vector2.MoveTowards(transform.position,TargetPos,20 * Time.deltaTime);
			}
			else
			{
				MoveBack = false;
				AllowCollide = true;
				IsFirstClick = true;
				transform.position = TargetPos;

				gameObject.GetComponent<SpriteRenderer>().sortingOrder = -85;
			}
		}
	}

	/// <summary>
	/// Returns the shape to TargetPos, which keeps its default (0,0) until a first OnMouseDown
	/// records it.
	/// </summary>
	public void AllowMoveBack()
	{
		MoveBack = true;
		AllowMove = false;
		IsFirstClick = true;
	}

	private void OnMouseDown()
	{
		if(IsFirstClick)
		{
			IsFirstClick = false;
			if(!AllowMove)
			{
				AllowMove = true;

				gameObject.GetComponent<SpriteRenderer>().sortingOrder = -40;

				TargetPos = transform.position;
			}
		}
	}

	private void OnTriggerEnter2D(Collider2D Hit)
	{
		if(AllowCollide)
		{
			// Compares the Unity tag with the enum member's name, so the two must be spelled the
			// same.
			if(Hit.tag == ObjectTag.ToString())
			{
				AllowMove = false;
				MoveBack = false;
				AllowCollide = false;

				Hit.gameObject.SetActive(false);

				gameObject.transform.position = Hit.transform.position;

				gameObject.GetComponent<Animator>().enabled = true;

				Invoke("SpawnBiscuit",2);

				IsSoundOn = PlayerPrefs.GetInt("Sound") == 1 ? true : false;
				if(IsSoundOn)
				{
					gameObject.GetComponent<AudioSource>().Play();
				}
			}
		}
	}

	private void SpawnBiscuit()
	{
		Instantiate(Buiscuit,transform.position,Quaternion.identity);

		gameObject.GetComponent<Animator>().enabled = false;

		// Clears any rotation so the shape returns home upright.
		gameObject.transform.rotation = Quaternion.Euler(0f,0f,0f);
		MoveBack = true;
		// Every spawn is reported, and the manager closes the drawer after the tenth.
		GameObject.FindGameObjectWithTag("LevelManager").GetComponent<ShapesLevelManagerScript>().OnBiscuitSpawned();
	}
}
