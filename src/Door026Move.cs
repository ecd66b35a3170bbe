/*
 * Runs a puzzle where the player links points with one held stroke. A press picks the point under
 * the pointer. While the press is held, Update calls Timer, which extends the stroke to a
 * connected point and lights the ray between the two. Once every ray is lit, CheckRays ends the
 * pattern. NextPatern then either activates the next pattern and advances the shared
 * Door026Tutorial state, or opens the door and saves progress. A release before the pattern is
 * complete clears every lit ray, so each pattern must be traced in one stroke.
 */
using UnityEngine;

public class Door026Move : MonoBehaviour
{
    private GameManager gameManager;
    private bool isBegan;
    private bool isEnd;

    public Door026Point currentPoint;
    public Door026Point[] pointsPosition;
    public Door026Ray[] rays;
    public GameObject currentPatern;
    public GameObject nextPatern;
    public GameObject patern;
    public GameObject tutorial;
    public Animator book;

    public RoomController controller;
    public tk2dSprite door;

    public TutorialStar[] stars;
    /// <summary>
    /// Set on the first Update in which this room is active, so the stars are shown only once.
    /// </summary>
    private bool isActive;
    /// <summary>
    /// Seconds left until the next neighbour check: 0.3 before the first check of a stroke and 0.1
    /// between later checks.
    /// </summary>
    private float timer = 0.3f;

    private void Update()
    {
        if(gameManager.GetActiveRoomId().Equals(controller.roomID) && !isActive)
        {
            isActive = true;
            if(stars.Length > 0)
            {
                for(int i = 0; i < stars.Length; i ++)
                {
                    stars[i].Show();
                }
            }
        }

        if (isBegan)
        {
            Timer();
        }
    }

    void Start () {
        gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
        currentPoint = null;
	}

    public void ShowPoints()
    {
        foreach(Door026Point point in pointsPosition)
        {
            LeanTween.alpha(point.gameObject, 1, 0.5f);
        }
    }
	
    /// <summary>
    /// Takes any point within 0.3 world units of the pointer; if several qualify, the last one in
    /// pointsPosition becomes currentPoint. isBegan is set even when no point is hit, but Timer
    /// then cannot extend anything, because it needs a non-null currentPoint.
    /// </summary>
    public void StartMove()
    {
        foreach(Door026Point point in pointsPosition)
        {
            if(Vector2.Distance(point.transform.position, Camera.main.ScreenToWorldPoint(Input.mousePosition)) <= 0.3f)
            {
                currentPoint = point;
                AudioSource.PlayClipAtPoint(gameManager.sndClick, Camera.main.transform.position);

                LeanTween.alpha(currentPoint.pic, 1, 0.3f);
                currentPoint.isUse = true;
            }
        }
        isBegan = true;
    }

    /// <summary>
    /// Ends a stroke: each point gets its tempCounter back from counter and loses its highlight.
    /// The rays are cleared only while the pattern is unfinished, so NextPatern can call this after
    /// completion without erasing the lit shape.
    /// </summary>
    public void OnRelease()
    {
        isBegan = false;
        currentPoint = null;
        timer = 0.3f;
        foreach(Door026Point point in pointsPosition)
        {
            point.isUse = false;
            LeanTween.cancel(point.pic);
            LeanTween.alpha(point.pic, 0, 0.3f);
            point.ClearCounter();
        }
        if (!isEnd)
        {
            AudioSource.PlayClipAtPoint(gameManager.sndDz, Camera.main.transform.position);
            foreach (Door026Ray ray in rays)
            {
                LeanTween.cancel(ray.gameObject);
                LeanTween.alpha(ray.gameObject, 0, 0.2f);
                ray.isUsed = false;
            }
        }
    }

    /// <summary>
    /// Called each frame while a stroke is held. Example: the first check comes about 0.3 s after
    /// the press, and later checks follow about every 0.1 s.
    /// </summary>
    private void Timer()
    {
        if (timer <= 0)
        {
            timer = 0.1f;
            foreach (Door026Point point in pointsPosition)
            {
                // A move is accepted only to a point that is not the current one, lies under the
                // pointer and appears in currentPoint.connectionPoints.
                if (point != currentPoint && Vector2.Distance(point.transform.position, Camera.main.ScreenToWorldPoint(Input.mousePosition)) <= 0.3f && currentPoint != null && currentPoint.connectionPoints != null)
                {
                    for (int i = 0; i < currentPoint.connectionPoints.Length; i++)
                    {
                        // tempCounter caps how many times a point can be entered in one stroke. At
                        // 0 the move is refused until OnRelease refills the counter.
                        if (currentPoint.connectionPoints[i] == point && point.tempCounter > 0)
                        {
                            point.tempCounter--;
                            AudioSource.PlayClipAtPoint(gameManager.sndClick, Camera.main.transform.position);
                            foreach (Door026Ray ray in rays)
                            {
                                ray.HasPoints(currentPoint, point);
                            }
                            currentPoint = point;

                            LeanTween.alpha(currentPoint.pic, 1, 0.3f);
                            currentPoint.isUse = true;
                            CheckRays();
                        }
                    }
                }
            }
        }
        else
        {
            timer -= Time.deltaTime;
        }
    }
    
    private void CheckRays()
    {
        // A finished pattern is not checked again, so its transition is queued only once.
        if (isEnd) return;
        // A set of six rays is checked on this branch; a set of any other size is checked on
        // indexes 0 to 6 only.
        if(rays.Length == 6)
        { 
            if(rays[0].isUsed && rays[1].isUsed && rays[2].isUsed && rays[3].isUsed && rays[4].isUsed && rays[5].isUsed)
            {
                controller.tutorialAnimator.SetInteger("State", 0);
                AudioSource.PlayClipAtPoint(gameManager.sndMagic, Camera.main.transform.position);
                pointsPosition[3].GetComponent<Collider>().enabled = false;
                isEnd = true;
                // NextPatern runs 0.5 s later, after the 0.2 s fade of patern has finished.
                Invoke("NextPatern", 0.5f);
                LeanTween.alpha(patern, 0, 0.2f);
                book.SetTrigger("SlidePage");
            }
        }
        else
        {
            if (rays[0].isUsed && rays[1].isUsed && rays[2].isUsed && rays[3].isUsed && rays[4].isUsed && rays[5].isUsed && rays[6].isUsed)
            {
                controller.tutorialAnimator.SetInteger("State", 0);


                pointsPosition[3].GetComponent<Collider>().enabled = false;
                AudioSource.PlayClipAtPoint(gameManager.sndMagic, Camera.main.transform.position);
                isEnd = true;
                Invoke("NextPatern", 0.5f);
                LeanTween.alpha(patern, 0, 0.2f).setOnComplete(() => 
                {
                    book.gameObject.GetComponent<tk2dSprite>().SetSprite("Book_2");
                });
                book.SetTrigger("SlidePage");
            }
        }
    }

    private void NextPatern()
    {
        // isEnd is already true here, so OnRelease resets the points but leaves the lit rays in
        // place for the fade below.
        OnRelease();
        if (nextPatern != null)
        {
            foreach (Door026Point point in pointsPosition)
            {
                LeanTween.alpha(point.gameObject, 0, 0.5f);
            }
            foreach (Door026Ray ray in rays)
            {
                LeanTween.alpha(ray.gameObject, 0, 0.5f);
            }
            nextPatern.SetActive(true);
            // The state is raised before the animator reads it, so for example the animator
            // receives 2 where it had 1.
            tutorial.GetComponent<Door026Tutorial>().IncreaseState();
            controller.tutorialAnimator.SetInteger("State", tutorial.GetComponent<Door026Tutorial>().GetState());
        }
        else
        {
            foreach (Door026Point point in pointsPosition)
            {
                LeanTween.alpha(point.gameObject, 0, 0.5f);
            }
            foreach (Door026Ray ray in rays)
            {
                LeanTween.alpha(ray.gameObject, 0, 0.5f);
            }
            door.SetSprite("Opened_door");
            Invoke("OpenThisDoor", 0.5f);
        }
    }

    private void OpenThisDoor()
    {
        controller.OpenDoor();

        // LastOpenedRoomID only ever rises here: a stored 30 stays 30, and the default of 1
        // becomes 27.
        if (PlayerPrefs.GetInt("LastOpenedRoomID", 1) < 27)
        {
            PlayerPrefs.SetInt("LastOpenedRoomID", 27);
        }

        PlayerPrefs.SetInt("Room027State", 1);
        PlayerPrefs.Save();
        // Disabling the component stops Update, so neither the room check nor Timer runs again.
        this.enabled = false;
    }
}
