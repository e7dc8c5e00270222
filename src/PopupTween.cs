using System;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Open and close animation shared by the popups. It scales the target (the popup's Main panel
/// when set, else this object) up from zero on show and down to zero on close. The callback is
/// always invoked when the animation ends, because the popups keep isTween set until then. Sounds
/// are left to the callers (SlideManager plays the popup sounds itself).
/// </summary>
public class PopupTween : MonoBehaviour
{
    public Transform target;

    public float showTime = 0.3f;
    public float closeTime = 0.2f;

    private bool hasFullScale = false;
    private Vector3 fullScale;

    Transform GetTarget()
    {
        Transform tr = target != null ? target : transform;

        // The full size is taken on first use, not in Awake, because in-game popups are rescaled
        // by PopupManager after they are spawned.
        if (!hasFullScale)
        {
            fullScale = tr.localScale;
            hasFullScale = true;
        }
        return tr;
    }

    public void ShowPopup(Action onDone)
    {
        Transform tr = GetTarget();
        tr.DOKill();
        tr.localScale = Vector3.zero;

        tr.DOScale(fullScale, showTime).SetEase(Ease.OutQuart).OnComplete(() => {
            if (onDone != null)
                onDone();
        });
    }

    public void ClosePopup(Action onDone)
    {
        Transform tr = GetTarget();
        tr.DOKill();

        tr.DOScale(Vector3.zero, closeTime).SetEase(Ease.InBack).OnComplete(() => {
            // The size is put back so the next show, or anything else under this transform, starts
            // from the normal scale.
            tr.localScale = fullScale;
            if (onDone != null)
                onDone();
        });
    }
}
