using UnityEngine;

public class eaglepos : MonoBehaviour
{

    public Transform hand;

    // Start is called before the first frame update
    void Start()
    {
        hand = handtransform.inst.transform;


    }

    // Update is called once per frame
    void Update()
    {
        // Tracks the hand only during flight.
        if (eaglefly.move)
        {
            hand = handtransform.inst.transform;
            // The eagle sits 0.5 units right of the hand and 0.2 below it.
            transform.position = new Vector3(hand.position.x + 0.5f, hand.position.y - 0.2f, hand.position.z);
            
        }
       
    }
}
