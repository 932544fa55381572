/*
 * Stores the most recently awakened instance in inst so other scripts can reach it.
 */
using UnityEngine;
public class handtransform : MonoBehaviour
{
    public static handtransform inst;

    void Awake()
    {
        inst = this;
    }
    void Start()
    {
    }
    void Update()
    {
    }
}
