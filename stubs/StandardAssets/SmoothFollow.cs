// Stand-in for Standard Assets' SmoothFollow camera script: the scripts only switch it off.
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class SmoothFollow : MonoBehaviour { }
}
