// Stand-in for Invector's third-person controller: only the tuning values the scripts add to.
using UnityEngine;

namespace Invector.CharacterController
{
    public class vThirdPersonController : MonoBehaviour
    {
        public float speed;
        public float jumpHeight;
    }
}
