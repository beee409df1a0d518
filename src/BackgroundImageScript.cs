/*
 * Stretches the sprite to fill the orthographic camera's view. For example, size 5 on a 1920x1080
 * screen gives a 10 by 17.78 world area, which is divided by the sprite's size to get the scale.
 */
using UnityEngine;

public class BackgroundImageScript : MonoBehaviour {

	float  BGWidth, BGHeight, WorldScreenHeight, WorldScreenWidth;

	void Start()
	{
		BGWidth = gameObject.GetComponent<SpriteRenderer> ().sprite.bounds.size.x;    
		BGHeight = gameObject.GetComponent<SpriteRenderer> ().sprite.bounds.size.y;
		WorldScreenHeight = Camera.main.orthographicSize * 2.0f;
		WorldScreenWidth = WorldScreenHeight / Screen.height * Screen.width;
		transform.localScale = new Vector2 (WorldScreenWidth/ BGWidth, WorldScreenHeight / BGHeight);

	}

	void Update () 
	{
			
	}
}
