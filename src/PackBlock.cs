/*
 * Caches its HexaObjectAttribute on Awake and carries no other behavior.
 */
using UnityEngine;
using UniRx;

public class PackBlock : MonoBehaviour
{
    private HexaObjectAttribute hexaObjectAttribute;

    void Awake()
    {
        this.hexaObjectAttribute = this.GetComponent<HexaObjectAttribute>();
    }
}
