/*
 * Shows a random box in the colour it is given. The colour is stored on the block's attribute and
 * the matching picture is placed on its idle, drop and ready renderers, which Awake caches first.
 */
using UnityEngine;

/// <summary>
/// 메모리 등장하는 오브젝트 
/// </summary>

public class RandomBox_Block : MonoBehaviour
{
    private HexaObjectAttribute hexaObjectAttribute;    // 기본 속성

    private SpriteRenderer spriteRenderer;
    private SpriteRenderer dropRenderer;
    private SpriteRenderer ReadyRenderer;

    void Awake()
    {
        hexaObjectAttribute = GetComponent<HexaObjectAttribute>();

        spriteRenderer = GetComponent<HexaObject>().IdleObj.GetComponent<SpriteRenderer>();
        dropRenderer = this.GetComponent<HexaObject>().objImg.GetComponent<SpriteRenderer>();
        ReadyRenderer = this.GetComponent<HexaObject>().readyObjImg.GetComponent<SpriteRenderer>();
    }

    
    public void SetColor(HexaObjectDefine.ColorType colorType)
    {
        // None is ignored, leaving colour and picture as they were; this also keeps the index
        // below from reaching minus one.
        if (colorType == HexaObjectDefine.ColorType.None)
            return;

        hexaObjectAttribute.colorType = colorType;
        // Pictures start at colour value 1, so colour value 1 reads entry 0.
        spriteRenderer.sprite = Singleton<ImageManager>.Instance.randomBoxImage[(int)colorType - 1];
        dropRenderer.sprite = Singleton<ImageManager>.Instance.randomBoxImage[(int)colorType - 1];
        ReadyRenderer.sprite = Singleton<ImageManager>.Instance.randomBoxImage[(int)colorType - 1];
    }
}
