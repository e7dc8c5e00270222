/*
 * Switches a pogo start tile among an idle visual, a start visual and three move visuals. Awake
 * and InitPogo show only the idle one. StartPogo shows the start visual, plays a sound, and after
 * one second resets to idle and calls GameManager.ShowPogoLoad. MovePogo chooses one move visual
 * by index.
 */
using UnityEngine;
using UniRx;

public class PogoStart_Block : MonoBehaviour
{
    public GameObject StartObject;
    public GameObject IdleObject;
    public GameObject MoveObject1;
    public GameObject MoveObject2;
    public GameObject MoveObject3;

    private void Awake()
    {
        IdleObject.SetActive(true);
        StartObject.SetActive(false);
        MoveObject1.SetActive(false);
        MoveObject2.SetActive(false);
        MoveObject3.SetActive(false);
    }

    public void StartPogo()
    {
        IdleObject.SetActive(false);
        StartObject.SetActive(true);
        MoveObject1.SetActive(false);
        MoveObject2.SetActive(false);
        MoveObject3.SetActive(false);

        AudioManager.PlayEffect(SoundCommon.POGO_START);
        // The reset to idle runs before ShowPogoLoad inside the same timer callback.
        UniRx.Observable.Timer(System.TimeSpan.FromSeconds(1))
            .Subscribe(_ =>
            {
                InitPogo();
                Singleton<GameManager>.Instance.ShowPogoLoad();
            });

        
    }

    /// <summary>
    /// idx 1, 2 or 3 shows the matching move visual. Any other value hides idle and start but
    /// leaves the move visuals as they were, so nothing may be shown.
    /// </summary>
    public void MovePogo(int idx)
    {
        IdleObject.SetActive(false);
        StartObject.SetActive(false);

        if(idx == 1)
        {
            MoveObject1.SetActive(true);
            MoveObject2.SetActive(false);
            MoveObject3.SetActive(false);
        }
        else if(idx == 2)
        {
            MoveObject1.SetActive(false);
            MoveObject2.SetActive(true);
            MoveObject3.SetActive(false);
        }
        else if(idx == 3)
        {
            MoveObject1.SetActive(false);
            MoveObject2.SetActive(false);
            MoveObject3.SetActive(true);
        }
    }
    public void InitPogo()
    {
        IdleObject.SetActive(true);
        StartObject.SetActive(false);
        MoveObject1.SetActive(false);
        MoveObject2.SetActive(false);
        MoveObject3.SetActive(false);
    }
}
