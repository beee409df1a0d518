/*
 * Handles dragging a topping. A press picks it up and shows its placeholder, and the topping then
 * follows the pointer at z = -1. Within 0.5 units of the placeholder it snaps there, spawns
 * particles, joins the plate and lowers the shared ToppingsCount, calling OnCakeFinished at zero.
 * Releasing early slides it back home.
 */
using UnityEngine;

public class ToppingScript : MonoBehaviour {

	[SerializeField] GameObject PlaceHolder;
	[SerializeField] GameObject LevelManager;
	[SerializeField] GameObject PlateParent;
	[SerializeField] GameObject Particles;

	bool MoveBack;
	bool AllowMove;
	bool IsFirstClick, IsSoundOn;

	Vector2 TargetPos;
	CakeLevelManagerScript CLMS;

	void Start () {
		IsFirstClick = true;
		CLMS = LevelManager.GetComponent<CakeLevelManagerScript>();
	}
	
	void Update () {
		if (AllowMove) {
			
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			transform.position = new Vector3 (ray.origin.x, ray.origin.y, -1);

			// Clearing AllowMove on a snap keeps the release check below from sending the topping
			// back.
			if (Vector2.Distance (transform.position, PlaceHolder.transform.position) <= 0.5f && AllowMove) {
				
				
				PlaceHolder.SetActive (false);
				transform.position = PlaceHolder.transform.position;

				// IsFirstClick stays false after placement, so OnMouseDown ignores this topping
				// from then on.
				IsFirstClick = false;
				MoveBack = false;
				AllowMove = false;

				Instantiate (Particles, transform.position, Quaternion.identity);

				transform.SetParent (PlateParent.transform);

				CLMS.ToppingsCount--;

				if (CLMS.ToppingsCount == 0) {
					CLMS.OnCakeFinished ();
				}

				IsSoundOn = PlayerPrefs.GetInt ("Sound") == 1 ? true : false;
				if (IsSoundOn) {
					gameObject.GetComponent<AudioSource>().Play();
				}
			}
		}

		if (Input.GetMouseButtonUp (0) && AllowMove) {

			MoveBack = true;

			AllowMove = false;

			PlaceHolder.SetActive (false);
		}

		if (MoveBack) {
			// MoveTowards lands exactly on TargetPos, so the distance reaches 0 and the topping
			// becomes clickable again.
			if (Vector2.Distance (transform.position, TargetPos) > 0) {

				transform.position = Vector2.MoveTowards (transform.position, TargetPos, 10 * Time.deltaTime);
			} else {

				MoveBack = false;
				IsFirstClick = true;
			}
		}

	}

	void OnMouseDown () {

		if (IsFirstClick) {
			
			IsFirstClick = false;
			if (!AllowMove) {

				 AllowMove = true;

				TargetPos = transform.position;

				PlaceHolder.SetActive (true);
			} 
		}

	}


 }
