using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class FollowTarget : MonoBehaviour
    {
        public Transform target;
        
        public AudioSource hitSource;
        public Vector3 offset = new Vector3(0f, 0f, 0f);
       
        void Start()
        {
            if (!target)
            {
                target = GameObject.FindGameObjectWithTag("Player").transform;
            }
        }
        
        /// <summary>
        /// Runs after every Update, so the camera uses the player's position from this frame. A
        /// missing target is looked up again by the Player tag on every frame; with no player the
        /// camera stays where it is.
        /// </summary>
        void LateUpdate()
        {
            if (!target)
            {
                GameObject player = GameObject.FindGameObjectWithTag("Player");
                if (!player) return;
                target = player.transform;
            }
            transform.position = target.position + offset;
        }
        
        void PlayHitSound()
        {
            hitSource.Play();
        }

        void StopCamera()
        {
            target = null;
            enabled = false;
        }
    }
}
