/*
 * Scrolls a belt segment right at 3 units per second; at x 15 it jumps one sprite width left of
 * PredecessorBelt, so chained segments keep looping.
 */
using UnityEngine;

public class BeltScript : MonoBehaviour {

	[SerializeField] private GameObject PredecessorBelt;

	void Start () 
	{
	
	}

	void Update () 
	{
		float NewX;

		if (transform.position.x >= 15f) 
		{
			NewX = PredecessorBelt.transform.position.x - PredecessorBelt.GetComponent<SpriteRenderer> ().sprite.bounds.size.x;
			transform.position = new Vector2 (NewX, transform.position.y);
		}

		transform.position = Vector2.MoveTowards (transform.position, new Vector2 (15f, transform.position.y), 3f * Time.deltaTime);
	}
}
