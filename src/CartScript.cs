/*
 * Slides the cart to (-4, -2.15) at 3 units per second; MoveTowards stops exactly there without
 * overshooting.
 */
using UnityEngine;

public class CartScript : MonoBehaviour {

	bool AllowMove;

	
	void Start ()
	{
		AllowMove = true;
	}

	void Update ()
	{
		if (AllowMove == true && Vector2.Distance(transform.position, new Vector2(-4f, -2.15f)) >= 0) 
		{
			transform.position = Vector2.MoveTowards (transform.position, new Vector2 (-4f, -2.15f), 3f * Time.deltaTime);
		}
	}
}
