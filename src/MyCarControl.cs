/*
 * Handles the player's per-level behaviour: it scales controller stats from saved character
 * values, holds the player at its starting depth, and reacts to tagged triggers and collisions.
 * The shared Constants flags isGameOver and isParkingComplete gate the sea, parking and animation
 * triggers, so only the first of these outcomes takes effect. Both endings freeze the rigidbody
 * and load a menu prefab from Resources.
 */
using UnityEngine;
using Invector.CharacterController;
using UnityStandardAssets.Utility;

public class MyCarControl : MonoBehaviour
{
    public AudioSource bananaSound;
    private Vector3 playerReferencePos; 

    public  GameObject WaterSplash;
    GameObject bananaEffect;

    void Start()
    {
		Constants.totalParkings = 0;
        bananaEffect = Resources.Load("Spark") as GameObject;

        playerReferencePos = new Vector3(transform.position.x, transform.position.y, transform.position.z);

        AssignPlayerStats();
    }


    private void AssignPlayerStats()
    {
        // The cast truncates, so a Health bar value of 0.55 gives 5 lives.
        Constants.TotalLives = (int)(PlayerPrefsManager.GetCurrentCharacterStatsBarValue("Health") * 10);
        GetComponent<vThirdPersonController>().speed += PlayerPrefsManager.GetCurrentCharacterStatsBarValue("Speed") * 3;
        GetComponent<vThirdPersonController>().jumpHeight += PlayerPrefsManager.GetCurrentCharacterStatsBarValue("Jump") * 2;
    }

    void Update()
    {
        // Any z outside the band from start plus 7.7 to start plus 8.3 is set back to the start z;
        // with start z 0, a z of 5 or 9 becomes 0.
        if (transform.position.z > (playerReferencePos.z + 8.3f) || transform.position.z < (playerReferencePos.z + 7.7f)) 
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, playerReferencePos.z);
        }
    }

    void OnTriggerEnter(Collider collider)
    {
        Debug.LogError("triggertag" + collider.tag + "name " + collider.name);
        if (collider.gameObject.tag == "Log")
        {
            // Switching off kinematic lets the log's child rigidbody fall under physics.
            collider.gameObject.GetComponentInChildren<Rigidbody>().isKinematic = false;

        }
        if (collider.gameObject.tag == "banana")
        {
            bananaSound.Play();
            Instantiate(bananaEffect, collider.gameObject.transform.position, collider.gameObject.transform.rotation);
            Destroy(collider.gameObject);
        }
        if (collider.gameObject.tag == "lights")
        {
            collider.gameObject.SetActive(false);
            Destroy(collider.gameObject);
        }
        if (collider.gameObject.tag == "Sea" && !Constants.isParkingComplete && !Constants.isGameOver)
        {
            Debug.LogError("SEAA");
            Constants.isGameOver = true;
            Constants.gameOverReason = 1;
            Instantiate(WaterSplash, transform.position, Quaternion.identity);
            GameObject.FindGameObjectWithTag("MainCamera").SendMessage("StopCamera");
            // The short delay lets the splash and camera stop happen before the failed menu is
            // loaded.
            Invoke("GameOver", 0.01f);
        }
        if (collider.gameObject.tag == "ParkingLot" && !Constants.isParkingComplete && !Constants.isGameOver)
        {
            ParkingComplete();
        }
        if (collider.gameObject.tag == "AnimTrigger" && !Constants.isParkingComplete && !Constants.isGameOver)
        {
            // Setting the flag at once blocks every other gated trigger during the delays; camera
            // follow stops after 1.5 seconds and the clear menu opens after 3.
            Constants.isParkingComplete = true;
            Invoke("Anim", 1.5f);
            Invoke("ParkingComplete", 3f);
        }
    }
    private void Anim()
    {
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<FollowTarget>().enabled = false;
    }

    void OnTriggerExit(Collider collider)
    {
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "croco")
        {
            Transform targetObj = collision.transform;
            // Parenting makes the player move along with the object it hit.
            gameObject.transform.parent = targetObj;
            Debug.Log("crocotransform" + targetObj.name);
        }
    }

    void OnCollisionStay(Collision hit)
    {
        if (hit.gameObject.tag == "Plateform")
        {
            // This runs on every frame of contact; OnCollisionExit clears the parent only when the
            // object being left is the current parent.
            transform.parent = hit.transform;
        }
        if (hit.gameObject.tag == "Tile")
        {
            // Fall is called again on each frame the player stays on the tile.
            hit.gameObject.GetComponent<TileFallScript>().Fall();
        }
        
    }

    void OnCollisionExit(Collision other)
    {
        // Leaving the object that carries the player unparents it.
        if (other.transform == transform.parent) transform.parent = null;
    }

    public void ParkingComplete()
    {
        // Making the body kinematic stops physics from moving the player once the menu appears.
        GetComponent<Rigidbody>().isKinematic = true;
        Instantiate(Resources.Load("Menu/LevelClearMenu"));

        Constants.isParkingComplete = true;
    }

    public void GameOver()
    {
        GetComponent<Rigidbody>().isKinematic = true;
        Constants.isGameOver = true;
        Instantiate(Resources.Load("Menu/LevelFailedMenu"));
    }
}
