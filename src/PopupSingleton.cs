using UnityEngine;

/// <summary>
/// Base of the popups. Instance returns the live cached popup, else the one placed in the scene,
/// else spawns the popup prefab of the same name through PopupManager ("PoolManager_Popup" pool).
/// A popup needs its Switch/Main objects and a PopupTween, so it is never made as a bare object.
/// </summary>
public class PopupSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    protected PopupSingleton() { }

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = Object.FindObjectOfType<T>();

                if (instance == null)
                {
                    Transform popupTr = Singleton<PopupManager>.Instance.MakePopupPrefab(typeof(T).Name);
                    instance = popupTr.GetComponent<T>();
                }
            }
            return instance;
        }
    }
}
