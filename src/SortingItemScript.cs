using UnityEngine;

public class SortingItemScript : MonoBehaviour {

	private bool MoveBack ;

	private bool AllowMove ;
    /// <summary>
    /// IsFirstClick lets one press start only one drag. It is reset when the item is back at its
    /// slot.
    /// </summary>
    private bool IsFirstClick;
	private bool AllowSlide;

    // For sound
    private bool IsSoundOn;
    [SerializeField]
    private AudioClip OnPickedUp, OnPlaced;

	private bool AllowPlace;
	private Vector2 PlacePos;

	public GameObject PlaceHolder;
	public int TagToMatch;
	// Use this for initialization
	void Start () 
	{
        IsFirstClick = true;
		AllowSlide = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (AllowSlide) 
		{
			// When x reaches 8 the item wraps to -8. At 3 units/s one crossing of 16 units takes
			// about 5.3 s.
			if (transform.position.x >= 8.0f)
			{
				transform.position = new Vector2(-8.0f,transform.position.y);
			}
			transform.position = Vector2.MoveTowards (transform.position, new Vector2 (8.0f, transform.position.y), 3.0f * Time.deltaTime);
		}

		//Drag Item
		if (AllowMove) 
		{
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			// Z stays at -1 while dragging, whatever the ray depth.
			transform.position = new Vector3 (ray.origin.x, ray.origin.y, -1.0f);
		}
		
		// Stop Drag
		if (Input.GetMouseButtonUp (0) && AllowMove) 
		{
			// On release the item returns at 20 units/s to PlaceHolder, its own slot. Within 0.1
			// it resumes sliding.
			MoveBack = true;
			AllowMove = false;
        }
		
		//Move Back
		if (MoveBack) 
		{
			if(Vector2.Distance(transform.position , PlaceHolder.transform.position)>=0.1f)
			{
				transform.position = Vector2.MoveTowards (transform.position,PlaceHolder.transform.position, 20.0f * Time.deltaTime);

			}
			else
			{
				MoveBack = false;
				IsFirstClick = true;
				AllowSlide = true;
			}
			
		}

		// Move Item To Truck
		if (AllowPlace) 
		{
			if(Vector2.Distance(transform.position , PlacePos)>=0.1f)
			{
				transform.position = Vector2.MoveTowards (transform.position,PlacePos, 20.0f * Time.deltaTime);
				
			}
			else
			{
				// Clearing AllowPlace first makes the scale, sort order, animation and sound run
				// once.
				AllowPlace = false;
				
				// Scale Down
				transform.localScale = new Vector2(0.9f,0.9f);
				
				// Change Sort Order
				transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = -95;
				
				// Play Animation
				transform.GetChild(0).GetComponent<Animator>().Play("ItemOnPlaced");

                // Play Sound based on PlayerPrefs Setting
                IsSoundOn = (PlayerPrefs.GetInt("Sound") == 1) ? true : false;
                if (IsSoundOn)
                {
                    gameObject.GetComponent<AudioSource>().clip = OnPlaced;
                    gameObject.GetComponent<AudioSource>().Play();
                }
            
			}
			
		}
		
		
		
	}

	// ------------------------------------//
	//Function To Set Bool For Move Back
	public void AllowMoveBack()
	{
		MoveBack = true;
		AllowMove = false;
        IsFirstClick = true;
    }

    //Called When This Gameobject is Selected
    void OnMouseDown()
	{
        if (IsFirstClick)
        {
            IsFirstClick = false;
            if (!AllowMove)
            {
                AllowMove = true;
                AllowSlide = false;
                // Play Drag Sound based on PlayerPrefs Setting
                IsSoundOn = (PlayerPrefs.GetInt("Sound") == 1) ? true : false;
                if (IsSoundOn)
                {
                    gameObject.GetComponent<AudioSource>().clip = OnPickedUp;
                    gameObject.GetComponent<AudioSource>().Play();
                }
            }
        }
	}

	//Trigger Collison
	void OnTriggerEnter2D(Collider2D Hit)
	{
		if (Hit.tag == "Truck") 
		{
			// Check For the same Item
			if(Hit.GetComponent<TruckScript>().TagToMatch == TagToMatch)
			{
				// AllowSlide is still false from pickup and MoveBack is cleared, so the item
				// stays on the truck.
				AllowMove = false;
				MoveBack = false;
				AllowPlace = true;
				// A random x offset of 0.25 to 1.5 from the truck's second child spreads the items
				// out. Parenting makes them move with the truck.
				PlacePos = new Vector2(Hit.transform.GetChild(1).position.x + Random.Range(0.25f,1.5f),Hit.transform.GetChild(1).position.y);
				transform.SetParent(Hit.transform);
			}
			
		}
	}

	public void SelfDestroy()
	{
		Destroy(gameObject);
	}
}
