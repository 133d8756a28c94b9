// Stand-in for the MintAnimation plug-in: Play only records that the animation played; nothing is drawn here.
using UnityEngine;

namespace MintAnimation
{
    public class MintAnimationComponent : MonoBehaviour
    {
        public int playCount;

        public void Play() => playCount++;
    }
}
