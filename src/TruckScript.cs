/*
 * Drives the truck to TargetPos at 10 units per second. On arrival it enables the collider and
 * stops the tyre animations. It counts entering items whose TagToMatch equals its own, and at
 * three it reports its Index to the level manager. AllowMoveOnFinish sends it left to x = -15.
 * ResetTruck parks it inactive at (15, 0) with a new body sprite.
 */
using UnityEngine;

public class TruckScript : MonoBehaviour {

	[SerializeField] Vector2 TargetPos;
	[SerializeField] Sprite[] TruckBody;
	[SerializeField] GameObject Tyre1, Tyre2;
	[SerializeField] int Index;

	bool MoveAtStart;

	public int TagToMatch;

	int ItemsCollected;

	public bool MoveOnFinish;

	void Start () {

		MoveAtStart = true;

		// Random.Range(0,3) gives 0 to 2, so TruckBody needs three sprites; child 0 must hold the
		// body renderer.
		gameObject.transform.GetChild (0).GetComponent<SpriteRenderer> ().sprite = TruckBody [Random.Range (0, 3)];

	}

	void Update () {
		if (MoveAtStart) {

			if (Vector2.Distance (transform.position, TargetPos) >= 0.1f) {
				transform.position = Vector2.MoveTowards (transform.position, TargetPos, 10 * Time.deltaTime);
			} else {
				MoveAtStart = false;

				// The collider stays off until arrival, so items are not counted while the truck
				// drives in.
				gameObject.GetComponent<BoxCollider2D> ().enabled = true;

				Tyre1.GetComponent<Animator>().enabled = false;
				Tyre2.GetComponent<Animator>().enabled = false;
			}

		} 

		if (MoveOnFinish) {

			// Only x changes, so the truck leaves along its current height.
			if (Vector2.Distance (transform.position, new Vector2 (-15, transform.position.y)) >= 0.1f) {
				transform.position = Vector2.MoveTowards (transform.position, new Vector2(-15, transform.position.y), 10 * Time.deltaTime);
			}

		}

	}

	public void AllowMoveOnFinish() {

		MoveOnFinish = true;

		Tyre1.GetComponent<Animator>().enabled = true;
		Tyre2.GetComponent<Animator>().enabled = true;


	}

	void OnTriggerEnter2D(Collider2D Hit) {

		if (Hit.tag == "Item") {
			if (Hit.GetComponent<SortingItemScript> ().TagToMatch == TagToMatch) {

				ItemsCollected++;

				// The count is compared with == and the collider is turned off, so the truck
				// reports only once per round.
				if (ItemsCollected == 3) {

					gameObject.GetComponent<BoxCollider2D> ().enabled = false;

					GameObject.FindGameObjectWithTag ("LevelManager").GetComponent<SortingLevelManagerScript> ().OnTruckFinished (Index);
				}

			}
		}

	}

	public void ResetTruck() {

		MoveAtStart = true;

		// Start runs only once per object, so the body is re-picked here for the next round.
		gameObject.transform.GetChild (0).GetComponent<SpriteRenderer> ().sprite = TruckBody [Random.Range (0, 3)];

		transform.position = new Vector2 (15, 0);

		// Deactivating stops Update; MoveAtStart is already true, so the drive-in restarts on the
		// next SetActive(true).
		gameObject.SetActive (false);

		MoveOnFinish = false;

		ItemsCollected = 0;
	}

}
