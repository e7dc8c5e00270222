/*
 * Bubble fish obstacle that charges with bubbles, counts them toward a bubble-collect goal, fires
 * them into the game manager, and can be put to sleep. SetImage sets its facing and resting
 * sprite. SetState charges it and adds its output to GameManager.makeBubbleCount, unless the goal
 * is already covered, in which case it asks for the fish to sleep. ShootBubble hands the bubbles
 * to GameManager. ShootAnimation plays the shot, and when it finishes it performs any sleep
 * request. isFlag works as a 0.5-second cooldown set after placement and after charging.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UniRx;
using UnityEngine;

public class BubbleFish_Block : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;
    public int BubbleFishIndex;
    public bool isFlag;
    public bool isReadyToShot;
    public GameObject ShootObject;
    public GameObject SleepObject;
    public bool isTwiceBubble = false;

    /// <summary>
    /// A directionIndex of 0 keeps the default facing; any other value mirrors the sprite, sleep
    /// and shoot objects by setting x scale to -1.
    /// </summary>
    public void SetImage(int directionIndex)
    {
        isFlag = true;
        isReadyToShot = false;
        isTwiceBubble = false;
        // The attribute's modeIndex sets the output: a fish yields BubbleFishIndex + 1 bubbles,
        // doubled when isTwiceBubble is set.
        BubbleFishIndex = GetComponent<HexaObjectAttribute>().modeIndex;

        if (directionIndex == 0)
        {
            spriteRenderer.transform.localScale = new Vector3(1, 1, 1);
            SleepObject.transform.localScale = new Vector3(1, 1, 1);
            ShootObject.transform.localScale = new Vector3(1, 1, 1);

        }
        else
        {
            spriteRenderer.transform.localScale = new Vector3(-1, 1, 1);
            SleepObject.transform.localScale = new Vector3(-1, 1, 1);
            ShootObject.transform.localScale = new Vector3(-1, 1, 1);
        }

        SleepObject.SetActive(false);
        ShootObject.SetActive(false);
        spriteRenderer.sprite = Singleton<ImageManager>.Instance.BubbleFishImage[0];

        Observable.Timer(TimeSpan.FromSeconds(0.5)).Subscribe(_ =>
        {
            isFlag = false;
        });
    }

    public void SetState()
    {
        // With a bubble-collect goal, the goal is checked against current plus pending bubbles. If
        // it is already covered, the fish is flagged to sleep and does not charge. Otherwise its
        // output is reserved, for example index 2 with twice set adds (2+1)*2 = 6.
        if (Singleton<GoalManager>.Instance.hasBubbleCollect && !isReadyToShot)
        {
            if (Singleton<GoalManager>.Instance.bubbleCollectCount <= Singleton<GameManager>.Instance.GetBubbleCount() + Singleton<GameManager>.Instance.makeBubbleCount)
            {
                Singleton<GameManager>.Instance.needToBubbleFishSleep = true;
                return;
            }
            else if (!isFlag)
            {
                if (!isTwiceBubble)
                {
                    Singleton<GameManager>.Instance.makeBubbleCount += (BubbleFishIndex + 1);
                }
                else
                {
                    Singleton<GameManager>.Instance.makeBubbleCount += ((BubbleFishIndex + 1) * 2);
                }
            }
        }

        // Charging runs even without a collect goal, but is skipped during the cooldown.
        if (!isFlag)
        {
            GetComponent<HexaObject>().InitBlock();

            isFlag = true;
            isReadyToShot = true;
            spriteRenderer.sprite = Singleton<ImageManager>.Instance.BubbleFishImage[1];

            // After the cooldown the block can be acted on again, and its isDeleting mark is
            // cleared.
            Observable.Timer(TimeSpan.FromSeconds(0.5)).Subscribe(_ =>
            {
                isFlag = false;
                GetComponent<HexaObject>().isDeleting = false;
            });
        }
    }

    public void InitBubbleFishBlock()
    {
        spriteRenderer.sprite = Singleton<ImageManager>.Instance.BubbleFishImage[0];
    }

    /// <summary>
    /// The amount passed to ChangeBubble matches the amount SetState reserved. The doubling applies
    /// once and then isTwiceBubble is cleared.
    /// </summary>
    public void ShootBubble()
    {
        InitBubbleFishBlock();
        isReadyToShot = false;

        if (!isTwiceBubble)
        {
            Singleton<GameManager>.Instance.ChangeBubble(BubbleFishIndex + 1, GetComponent<HexaObject>());
        }
        else
        {
            Singleton<GameManager>.Instance.ChangeBubble((BubbleFishIndex + 1) * 2, GetComponent<HexaObject>());
            isTwiceBubble = false;
        }
    }

    public void SetSleep()
    {
        spriteRenderer.gameObject.SetActive(false);
        SleepObject.SetActive(true);
        GetComponent<HexaObject>().hexaObjectAttribute.obstacleType = HexaObjectDefine.ObstacleType.BubbleFish_Sleep;
        // The sleeping fish stops counting as an obstacle and takes the BubbleFish_Sleep type.
        GetComponent<HexaObject>().hexaObjectAttribute.isObstacle = false;
    }

    public void ShootAnimation()
    {
        // The coroutine is started by its name, so renaming ShootAni without changing this string
        // stops the animation from running.
        StartCoroutine("ShootAni");
    }

    IEnumerator ShootAni()
    {
        spriteRenderer.gameObject.SetActive(false);
        ShootObject.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        spriteRenderer.gameObject.SetActive(true);
        ShootObject.SetActive(false);

        // The sleep request is cleared before SleepBubbleFishBlock runs, so only the first fish to
        // finish its shot performs it.
        if (Singleton<GameManager>.Instance.needToBubbleFishSleep)
        {
            Singleton<GameManager>.Instance.needToBubbleFishSleep = false;
            Singleton<GameManager>.Instance.SleepBubbleFishBlock();
        }
    }
}
