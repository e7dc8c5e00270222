/*
 * Helpers that build DOTween animations on transforms. Two build endless loops and return them as
 * sequences so the caller can stop them; one plays a single out-and-back move.
 */
using UnityEngine;
using DG.Tweening;

public class TweenManager : Singleton<TweenManager> {

    protected TweenManager() {
    }

    public Sequence MoveLoop(Transform tr, float x, float y, float delay)
    {
        var mySequence = DOTween.Sequence();
        // Z is forced to -1200 first, so the target and the return point both use that depth.
        tr.localPosition = new Vector3(tr.localPosition.x, tr.localPosition.y, -1200f);
        Vector3 targetLocPos = new Vector3(tr.localPosition.x + x, tr.localPosition.y + y, -1200f);

        Vector3 backTargetLocPos = new Vector3(tr.localPosition.x, tr.localPosition.y, -1200f);

        // Example: x 0, y 10, delay 0.5 moves up 10 units in 0.5 s and back in 0.5 s, and
        // SetLoops(-1) repeats this without end.
        mySequence.Append(tr.DOLocalMove(targetLocPos, delay)).
            Append(tr.DOLocalMove(backTargetLocPos, delay)).
            SetLoops(-1); 
        return mySequence;
    }

    public Sequence MoveTextLoop(Transform tr, float delay)
    {
        var mySequence = DOTween.Sequence();
        // One cycle scales to 1.2, 1, 1.1, then 1, and lasts four times delay.
        mySequence.Append(tr.DOScale(new Vector3(1.2f, 1.2f, 1.2f), delay)).Append(tr.DOScale(new Vector3(1f, 1f, 1f), delay)).Append(tr.DOScale(new Vector3(1.1f, 1.1f, 1.1f), delay))
                .Append(tr.DOScale(new Vector3(1f, 1f, 1f), delay)).SetLoops(-1);
        return mySequence;
    }

    public void MoveBlockFence(Transform tr, float x, float y, float delay)
    {
        // The start position is copied before the tween so the move returns to where it began. It
        // runs once and takes twice delay.
        Vector3 backTargetLocPos = new Vector3(tr.localPosition.x, tr.localPosition.y, tr.localPosition.z);
        tr.DOLocalMove(new Vector3(tr.localPosition.x + x, tr.localPosition.y + y, tr.localPosition.z), delay).OnComplete(() =>
        {
            tr.DOLocalMove(backTargetLocPos, delay);

        });
    }

    public void KillSequence()
    {
    }
}
