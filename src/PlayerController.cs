/*
 * Applies the player's game rules: trigger and collision callbacks sort touched objects by tag to
 * add score, spawn effects, parent the player onto moving objects, swap characters or end the
 * level. Results go into static fields on Constants (Score, isParkingComplete, isGameOver,
 * gameOverReason). The win and fail triggers check both flags, so once either is set, later win or
 * fail triggers do nothing. Win and fail each have an immediate overload and a delayed one that
 * schedules its menu with Invoke. Awake publishes the instance before Start caches the score label
 * and applies character stats.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it holds whichever PlayerController woke most recently.
    /// </summary>
    public static PlayerController Instance;
    private Text scoreText;
    private Animator animator;
    private bool AnimationState = false;
    private GameObject spark, PlayAnimaton;
    public GameObject WaterSplash;
    /// <summary>
    /// Captured in Start; Update checks the z axis against it.
    /// </summary>
    private Vector3 refferencPos;
    public AudioSource bananaSound;
    private GameObject bananaEffect;

    void Start()
    {
        scoreText = GameObject.FindGameObjectWithTag("ScoreText").GetComponent<Text>();
        animator = GetComponent<Animator>();
        // Loaded once here and spawned at every banana pickup.
        bananaEffect = Resources.Load("Spark") as GameObject;
        // Reset in Start because Constants fields are static and would otherwise keep the previous
        // level's count.
        Constants.totalParkings = 0;
        refferencPos = transform.position;
        AssignPlayerStats();
    }

    private void AssignPlayerStats()
    {
        // Stat bars are scaled: lives are the health bar times 10, truncated, so 0.45 gives 4.
        // Speed gains the bar times 3 and jump height the bar times 2, added to the controller's
        // existing values.
        Constants.TotalLives = (int)(PlayerPrefsManager.GetCurrentCharacterStatsBarValue("Health") * 10);
        GetComponent<Invector.CharacterController.vThirdPersonController>().speed += PlayerPrefsManager.GetCurrentCharacterStatsBarValue("Speed") * 3;
        GetComponent<Invector.CharacterController.vThirdPersonController>().jumpHeight += PlayerPrefsManager.GetCurrentCharacterStatsBarValue("Jump") * 2;
    }

    private void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        // Only z is checked. Whenever it falls outside the band from 7.7 to 8.3 above the start z,
        // it is set back to the start z, and x and y are left unchanged.
        if (transform.position.z > refferencPos.z + 8.3f || transform.position.z < refferencPos.z + 7.7f)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, refferencPos.z);
        }
    }

    /// <summary>
    /// Run by name 1.5 s after an AnimTrigger hit. It plays the finish animation and turns off the
    /// camera's FollowTarget.
    /// </summary>
    void Anim()
    {
        animator.Play("FinishLineAnim01");
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<UnityStandardAssets.Utility.FollowTarget>().enabled = false;
    }

    void OnTriggerEnter(Collider collider)
    {
        Debug.LogError("Trigerrrr  " + collider.name);
        // Each pickup is destroyed after 0.1 s and adds 100 to the score; three pickups from zero
        // show "300$".
        if (collider.gameObject.tag == "Coin" || collider.gameObject.tag == "star")
        {
            AudioManager.Instance.playSFX("coinCollected");
            Destroy(collider.gameObject, 0.1f);
            Constants.Score += 100;
            scoreText.text = Constants.Score + "$";
            Instantiate(Resources.Load("coinPS"), collider.transform.position, Quaternion.identity);
        }

        if (collider.gameObject.tag == "banana")
        {
            bananaSound.Play();
            Instantiate(bananaEffect, collider.gameObject.transform.position, collider.gameObject.transform.rotation);
            Destroy(collider.gameObject);
        }

        if (collider.gameObject.tag == "Log")
        {
            // Hands the log's child rigidbody over to physics.
            collider.gameObject.GetComponentInChildren<Rigidbody>().isKinematic = false;
        }


        if (collider.gameObject.tag == "lights")
        {
            collider.gameObject.SetActive(false);

            Destroy(collider.gameObject);
        }

        if (collider.gameObject.tag == "LeftBehind")
        {
            if (!Constants.isParkingComplete && !Constants.isGameOver)
            {
                // LeftBehind and Sea both record reason 1 before the delayed fail.
                Constants.gameOverReason = 1;
                GameOver(2f);
            }
        }

        if (collider.gameObject.tag == "Sea")
        {
            if (!Constants.isParkingComplete && !Constants.isGameOver)
            {
                Constants.gameOverReason = 1;
                Instantiate(WaterSplash, transform.position, Quaternion.identity);
                // Both camera follow scripts are turned off, so the camera stops tracking the
                // player after the splash.
                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<UnityStandardAssets.Utility.FollowTarget>().enabled = false;
                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<UnityStandardAssets.Utility.SmoothFollow>().enabled = false;

                GameOver(2f);
            }


        }
        if (collider.gameObject.tag == "ParkingLot")
        {
            if (!Constants.isParkingComplete && !Constants.isGameOver)
            {
                ParkingComplete();
            }
        }

        if (collider.gameObject.tag == "Player1")
        {
            // Time is slowed to 0.7 and stays slowed here; the pickup is removed and GameManager
            // receives SwapPlayer with index 1 or 2.
            Time.timeScale = 0.7f;
            Destroy(collider.gameObject);
            GameObject.FindGameObjectWithTag("GameManager").SendMessage("SwapPlayer", 1);
        }
        if (collider.gameObject.tag == "Player2")
        {
            Time.timeScale = 0.7f;
            Destroy(collider.gameObject);
            GameObject.FindGameObjectWithTag("GameManager").SendMessage("SwapPlayer", 2);
        }

        // AnimTrigger sets isParkingComplete at once, so other win or fail triggers are ignored
        // during the delay. Anim then runs at 1.5 s and the parameterless ParkingComplete at 3 s.
        if (!Constants.isParkingComplete && !Constants.isGameOver)
        {
            if (collider.gameObject.tag == "AnimTrigger")
            {

                Constants.isParkingComplete = true;
                Invoke("Anim", 1.5f);
                Invoke("ParkingComplete", 3f);
            }
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "croco")
        {
            Transform t = collision.transform;
            // The player is parented to the crocodile so it rides along; OnCollisionExit clears
            // the parent again.
            this.gameObject.transform.parent = t;
            Debug.Log("crocotransform" + t.name);
        }
    }

    void OnCollisionStay(Collision hit)
    {
        if (hit.gameObject.tag == "Plateform")
        {
            // Reparented on every contact frame while touching the platform.
            transform.parent = hit.transform;
        }

        if (hit.gameObject.tag == "Tile")
        {
            // Fall is called on every frame of contact, not just the first.
            hit.gameObject.GetComponent<TileFallScript>().Fall();
        }
    }

    void OnCollisionExit(Collision other)
    {
        // Leaving the object that carries the player clears the parent.
        if (other.transform == transform.parent) transform.parent = null;
    }

    /// <summary>
    /// Immediate win: freezes the rigidbody, sets the flag and spawns the level-clear menu now.
    /// </summary>
    public void ParkingComplete()
    {
        GetComponent<Rigidbody>().isKinematic = true;
        Constants.isParkingComplete = true;
        LoadLevelClearMenu();
    }

    /// <summary>
    /// Delayed win sets only the flag; the rigidbody keeps moving until the menu appears.
    /// </summary>
    public void ParkingComplete(float timeBeforeComplete)
    {
        Constants.isParkingComplete = true;
        Invoke("LoadLevelClearMenu", timeBeforeComplete);
    }

    private void LoadLevelClearMenu()
    {
        Instantiate(Resources.Load("Menu/LevelClearMenu"));
    }

    /// <summary>
    /// Immediate fail disables the capsule collider, freezes the rigidbody and spawns the fail menu
    /// at once.
    /// </summary>
    public void GameOver()
    {
        GetComponent<CapsuleCollider>().enabled = false;
        GetComponent<Rigidbody>().isKinematic = true;
        Constants.isGameOver = true;
        LoadFailMenu();
    }

    /// <summary>
    /// The collider is disabled but the rigidbody stays dynamic, so the player keeps falling under
    /// gravity until the menu appears after timeBeforeGameOver.
    /// </summary>
    public void GameOver(float timeBeforeGameOver)
    {
        GetComponent<CapsuleCollider>().enabled = false;
        Constants.isGameOver = true;
        Invoke("LoadFailMenu", timeBeforeGameOver);
    }

    private void LoadFailMenu()
    {
        Instantiate(Resources.Load("Menu/LevelFailedMenu"));
    }
}
