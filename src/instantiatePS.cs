using UnityEngine;

public class instantiatePS : MonoBehaviour
{
    public GameObject explopos;

    // Use this for initialization
    void Start()
    {
    }

    private void OnTriggerEnter(Collider others)
    {
        // Every collider that enters the trigger spawns another wind object at explopos, so
        // repeated entries stack copies.
        Instantiate(Resources.Load("Prefabs/wind"), explopos.transform.position, Quaternion.identity);
    }
    // Update is called once per frame
    void Update()
    {
    }
}
