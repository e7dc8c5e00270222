// Stand-in for DOTween Pro's DG.Tweening.DOTweenAnimation component (held in a field only).
using UnityEngine;

namespace DG.Tweening {
    public class DOTweenAnimation : MonoBehaviour {
    }
}
