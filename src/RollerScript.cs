/*
 * Lets the player drag a roller up and down after its intro animation. After 3 seconds the
 * Animator is turned off and the collider on. The first click then makes the roller follow the
 * pointer's height until DisableMoveMent is called.
 */
using UnityEngine;

public class RollerScript : MonoBehaviour 
{
	private bool IsFirstClick;

	private bool AllowMove;

	private bool IsSoundOn;

	private Vector2 TargetPos;

	private void Start () 
	{
		Invoke("DisableAnimator",3f);
	}

	private void Update () 
	{
		if(AllowMove)
		{
			Ray TempRay = Camera.main.ScreenPointToRay(Input.mousePosition);

			// Keeps x, clamps y to -1..3 and fixes z at -1; a pointer at y 5 puts the roller at y
			// 3.
			transform.position = new Vector3(transform.position.x,Mathf.Clamp(TempRay.origin.y,-1f,3f),-1f);
		}
	}
	
	private void DisableAnimator()
	{
		gameObject.GetComponent<Animator>().enabled = false;
		gameObject.GetComponent<BoxCollider2D>().enabled = true;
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
			}
		}
	}

	public void DisableMoveMent()
	{
		AllowMove = false;
	}
}
