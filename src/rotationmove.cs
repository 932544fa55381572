/*
 * Starts an endless ping-pong iTween rotation of points about x, using speed as the start delay.
 */
using UnityEngine;

public class rotationmove : MonoBehaviour 
{
	public float points, speed;

	void Start () 
	{
		iTween.RotateBy(gameObject, iTween.Hash("x",points,"easeType","easeInOutBack","loopType","pingPong","delay",speed));
	}

}
