/*
 * Sets a regular block's sprites from its color. Awake caches the attribute and the sprite
 * renderers of the HexaObject's idle, drop and ready images, so SetColor must only run after
 * Awake.
 */
using UnityEngine;
using UniRx;
using System;

public class NormalBlockSelector : MonoBehaviour
{
    private HexaObjectAttribute hexaObjectAttribute;
    private SpriteRenderer spriteRenderer;
    private SpriteRenderer dropRenderer;
    private SpriteRenderer ReadyRenderer;

    void Awake()
    {
        this.hexaObjectAttribute = this.GetComponent<HexaObjectAttribute>();
        this.spriteRenderer = this.GetComponent<HexaObject>().IdleObj.GetComponent<SpriteRenderer>();
        this.dropRenderer = this.GetComponent<HexaObject>().objImg.GetComponent<SpriteRenderer>();
        this.ReadyRenderer = this.GetComponent<HexaObject>().readyObjImg.GetComponent<SpriteRenderer>();
    }

    /// <summary>
    /// ColorType.None picks a random sprite from indices 1 to 6 for the idle image only, leaving
    /// colorType and the other two images unchanged. Any other color is stored and indexes
    /// NormalBlock by its numeric value.
    /// </summary>
    public void SetColor(HexaObjectDefine.ColorType colorType)
    {
        if(colorType == HexaObjectDefine.ColorType.None)
        {
            this.spriteRenderer.sprite = Singleton<ImageManager>.Instance.NormalBlock[UnityEngine.Random.Range(1, 7)];
        } else
        {
            this.hexaObjectAttribute.colorType = colorType;
            this.spriteRenderer.sprite = Singleton<ImageManager>.Instance.NormalBlock[(int)colorType];
            this.dropRenderer.sprite = Singleton<ImageManager>.Instance.NormalBlock[(int)colorType];
            this.ReadyRenderer.sprite = Singleton<ImageManager>.Instance.NormalBlock[(int)colorType];
        }
    }
}
