/*
 * Slides the object right at 3 units per second and wraps it from x 8 back to -8, keeping its y.
 */
using UnityEngine;

public class SIPlaceholderScript : MonoBehaviour 
{
	private void Start () 
	{
		
	}
	
	private void Update () 
	{
		if(transform.position.x >= 8f)
		{
			transform.position = new Vector2(-8,transform.position.y);
		}

		transform.position = Vector2.MoveTowards(transform.position,new Vector2(8f,transform.position.y),3 * Time.deltaTime);
	}
}
