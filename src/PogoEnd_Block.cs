/*
 * Swaps a pogo end tile between its idle look and a success effect. Awake shows the idle look, and
 * SuccessEffectShow shows the effect and then restores idle after a fixed 2.07-second UniRx timer.
 */
using UnityEngine;
using UniRx;

public class PogoEnd_Block : MonoBehaviour
{
    public GameObject IdleObject;
    public GameObject SuccessEffect;

    private void Awake()
    {
        IdleObject.SetActive(true);
        SuccessEffect.SetActive(false);
    }

    public void SuccessEffectShow()
    {
        IdleObject.SetActive(false);
        SuccessEffect.SetActive(true);
        UniRx.Observable.Timer(System.TimeSpan.FromSeconds(2.07f))
            .Subscribe(_ =>
            {
                IdleObject.SetActive(true);
                SuccessEffect.SetActive(false);

            });
    }
}
