// Stand-in for the Spine runtime's Spine.Unity.SkeletonAnimation: a component holding an AnimationState advanced by engine time (no rendering).
using UnityEngine;

namespace Spine.Unity {
    public class SkeletonAnimation : MonoBehaviour {
        public Spine.AnimationState state = new Spine.AnimationState();

        void Update() {
            state.Update(Time.deltaTime);
        }
    }
}
