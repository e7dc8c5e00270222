/*
 * Switches a second warp hole's visuals between an idle object and an effect object, showing one
 * of the pair at a time; Awake starts it idle.
 */
using UnityEngine;

public class WarpHole_2 : Singleton<WarpHole_2>
{
    public GameObject idleObject;
    public GameObject EffectObject;
    public SpriteRenderer warpHoleImage1;
    public SpriteRenderer idleImage1;


    void Awake()
    {
        idleObject.SetActive(true);
        EffectObject.SetActive(false);
    }

    /// <summary>
    /// True shows the effect and hides the idle object, and false restores the idle state set in
    /// Awake.
    /// </summary>
    public void SetActive(bool isActive)
    {
        if (isActive)
        {
            idleObject.SetActive(false);
            EffectObject.SetActive(true);
        }
        else
        {
            idleObject.SetActive(true);
            EffectObject.SetActive(false);
        }
    }
}
