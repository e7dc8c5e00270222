/*
 * Sets a special block's type and colour on its attribute and shows the matching picture on its
 * idle, drop and ready renderers. Awake caches those renderers, so SetTypeAndColor must run after
 * it. The type and colour together choose one entry of ImageManager's SpecialBlock pictures.
 */
using UniRx;
using UnityEngine;

/// <summary>
/// 스페셜 블록 설정을 담당하자 
/// </summary>


public class SpecialBlockSelector : MonoBehaviour
{
    private HexaObjectAttribute hexaObjectAttribute;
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
    public void SetTypeAndColor(HexaObjectDefine.BlockType blockType, HexaObjectDefine.ColorType colorType)
    {
        // Type and colour are always stored, even when colorType is None; then only a rainbow, which
        // holds no colour, gets its picture, and other pictures are left unchanged.
        hexaObjectAttribute.blockType = blockType;
        hexaObjectAttribute.colorType = colorType;

        if (colorType == HexaObjectDefine.ColorType.None && blockType != HexaObjectDefine.BlockType.Rainbow)
            return;

        if (blockType == HexaObjectDefine.BlockType.Rainbow)
        {
            // A rainbow always uses entry 48, whatever colour was passed.
            spriteRenderer.sprite = Singleton<ImageManager>.Instance.SpecialBlock[48];
            dropRenderer.sprite = Singleton<ImageManager>.Instance.SpecialBlock[48];
            ReadyRenderer.sprite = Singleton<ImageManager>.Instance.SpecialBlock[48];
        }
        else
        {
            // Other types are indexed by blockType times 8 plus colorType. For example, blockType
            // value 2 with colorType value 3 reads entry 19, so both values must keep the index
            // within SpecialBlock's bounds.
            spriteRenderer.sprite = Singleton<ImageManager>.Instance.SpecialBlock[(int)blockType * 8 + (int)colorType];
            dropRenderer.sprite = Singleton<ImageManager>.Instance.SpecialBlock[(int)blockType * 8 + (int)colorType];
            ReadyRenderer.sprite = Singleton<ImageManager>.Instance.SpecialBlock[(int)blockType * 8 + (int)colorType];
        }
    }
}
