/*
 * Drives one item through a pick, wash and place cycle. A click detaches the item from its parent
 * hand and records its position; Update then makes it follow the pointer, and a release sends it
 * back there unless it was placed. Water triggers set AllowWash, and an outside call to
 * OnDirtWashed marks the item cleaned once. Only a cleaned item near PlaceHolder snaps in, and the
 * level manager is told on both events. Sounds play only when the Sound preference is 1.
 */
using UnityEngine;

public class VegScript : MonoBehaviour
{
    public GameObject PlaceHolder;
    GameObject LevelManager, Tray, Hand;

    bool MoveBack, AllowMove, IsFirstClick, IsPlaced, IsCleaned, IsSoundOn;
    public bool AllowWash;
    Vector2 TargetPos;

    [SerializeField]
    private GameObject WaterParticles;
    [SerializeField]
    private AudioClip AudioOnCleaned, AudioOnPicked;

    // Use this for initialization
    void Start()
    {
        IsFirstClick = true;
        // The animator starts one second after Start; a pick-up turns it off and the return path
        // turns it back on.
        Invoke("EnableAnimator", 1.0f);

        // Start needs a parent, which is treated as the hand that holds the item and that the item
        // returns to.
        Hand = transform.parent.gameObject;
        LevelManager = GameObject.FindGameObjectWithTag("LevelManager");
        // This overwrites any WaterParticles set in the Inspector, so an object tagged
        // WaterParticles must exist for the trigger and wash handlers.
        WaterParticles = GameObject.FindGameObjectWithTag("WaterParticles");
    }

    void EnableAnimator()
    {
        gameObject.GetComponent<Animator>().enabled = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (AllowMove)
        {
            Ray TouchPos = Camera.main.ScreenPointToRay(Input.mousePosition);
            // Only the ray origin's x and y are used, and z is fixed at -1.
            transform.position = new Vector3(TouchPos.origin.x, TouchPos.origin.y, -1);
         
            // Snapping needs both closeness and an earlier OnDirtWashed, so an unwashed item 0.4
            // units from the placeholder keeps following the pointer.
            if (Vector2.Distance(transform.position, PlaceHolder.transform.position) <= 0.5f && AllowMove && IsCleaned)
            {
                transform.position = PlaceHolder.transform.position;
                IsPlaced = true;
                IsFirstClick = false;
                // Clearing these flags blocks further pick-ups, the release branch and the return
                // path for this item.
                MoveBack = AllowMove = false;
                LevelManager.GetComponent<SilhouettesLevelManagerScript>().OnVegPlaced();

                PlaceHolder.GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                PlaceHolder.GetComponent<Animator>().Play("PJump");

                //Play Audio
                IsSoundOn = (PlayerPrefs.GetInt("Sound") == 1) ? true : false;
                if(IsSoundOn){
                    PlaceHolder.GetComponent<AudioSource>().Play();

                }
                Tray = GameObject.FindGameObjectWithTag("Tray");
                transform.SetParent(Tray.transform);
                // Once parented to the tray, the item is deactivated, which stops all further
                // Update calls for it.
                gameObject.SetActive(false);
            }
        }

        // Releasing the button while dragging an unplaced item starts the return to TargetPos.
        if (Input.GetMouseButtonUp(0) && AllowMove && !IsPlaced)
        {
            MoveBack = true;
            AllowMove = false;

            // Cancels the pending DisableHand call, so the hand that is reactivated here is not
            // hidden one second later.
            CancelInvoke();
            Hand.SetActive(false);
            Hand.SetActive(true);
            LevelManager.GetComponent<SilhouettesLevelManagerScript>().EnableHand();
        }

        if (MoveBack)
        {
            // The item moves at 20 units per second until it is within 0.1 units, so a gap of 2
            // units closes in about 0.1 s.
            if (Vector2.Distance(transform.position, TargetPos) > 0.1f)
            {
                transform.position = Vector2.MoveTowards(transform.position, TargetPos, 20.0f * Time.deltaTime);
            }
            else
            {
                // The item stops up to 0.1 units short of TargetPos, rejoins the hand and becomes
                // clickable again.
                transform.SetParent(Hand.transform);
                GetComponent<Animator>().enabled = true;
                MoveBack = false;
                IsFirstClick = true;
            }

            Debug.Log(Vector2.Distance(transform.position, TargetPos));
        }
    }

    void OnMouseDown()
    {

        // Only one pick-up per drag; the flag is set again once the item is back in the hand.
        if (IsFirstClick)
        {
            IsFirstClick = false;

            if (!AllowMove)
            {
                AllowMove = true;
                transform.SetParent(null);
                Hand.GetComponent<Animator>().Play("HandMoveBack");
                // The hand is hidden one second after the pick-up unless a release cancels this
                // first.
                Invoke("DisableHand", 1.0f);
                GetComponent<Animator>().enabled = false;
                // This is the world position from before the drag, and a release returns the item
                // to it.
                TargetPos = transform.position;

                //Play Audio
                IsSoundOn = (PlayerPrefs.GetInt("Sound") == 1) ? true : false;
                if(IsSoundOn){
                    gameObject.GetComponent<AudioSource>().clip = AudioOnPicked;
                    gameObject.GetComponent<AudioSource>().Play();
                            
                }
            }

        }
    }

    void DisableHand()
    {
        Hand.SetActive(false);
    }

    void OnTriggerEnter2D(Collider2D Hit)
    {
        // Triggers are ignored during the return, so passing through water on the way back does
        // not change the washing state.
        if (Hit.tag == "Water" && !MoveBack)
        {
            AllowWash = true;
            WaterParticles.GetComponent<ParticleSystem>().Play();
            WaterParticles.GetComponent<AudioSource>().Play();//Splash
        }
    }

    void OnTriggerExit2D(Collider2D Hit)
    {
        if (Hit.tag == "Water" && !MoveBack)
        {
            AllowWash = false;
            WaterParticles.GetComponent<ParticleSystem>().Stop();
            WaterParticles.GetComponent<AudioSource>().Stop();//Splash
        }
    }

    public void OnDirtWashed()
    {
        // Repeated wash calls are ignored, so the manager is notified and the cleaned sound plays
        // only the first time.
        if (!IsCleaned)
        {
            IsCleaned = true;
            WaterParticles.GetComponent<ParticleSystem>().Stop();//Stop Water Particles
            LevelManager.GetComponent<SilhouettesLevelManagerScript>().OnVegCleaned();

            //Play Audio
            IsSoundOn = (PlayerPrefs.GetInt("Sound") == 1) ? true : false;
            if (IsSoundOn)
            {
                gameObject.GetComponent<AudioSource>().clip = AudioOnCleaned;
                gameObject.GetComponent<AudioSource>().Play();

            }
        }
    }
}
