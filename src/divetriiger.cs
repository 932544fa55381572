/*
 * Sets the shared Constants.diveCollider flag while a Player-tagged collider stays in this
 * trigger, and clears it on exit.
 */
using UnityEngine;

public class divetriiger : MonoBehaviour
{

    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            Constants.diveCollider = true;
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            Constants.diveCollider = false;
        }
    }
}
