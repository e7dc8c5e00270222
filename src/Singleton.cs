using UnityEngine;

/// <summary>
/// Base of the managers that exist once. Instance returns the live cached object, else the one
/// placed in the scene, else a new object made for it. A manager found in a scene belongs to that
/// scene and goes away with it; one made here belongs to no scene, so it is kept across scene loads
/// (this is how NetworkManager's level list and LocalDataManager's counts reach the next scene).
/// Duplicates are not destroyed: pooled classes such as WarpHole_1/2 have many instances, and
/// Instance simply returns the first one found.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    protected Singleton() { }

    public static T Instance
    {
        get
        {
            // A destroyed object compares equal to null, so a manager left behind by the previous
            // scene is looked up again.
            if (instance == null)
            {
                instance = Object.FindObjectOfType<T>();

                if (instance == null)
                {
                    GameObject singletonObject = new GameObject(typeof(T).Name);
                    instance = singletonObject.AddComponent<T>();
                    DontDestroyOnLoad(singletonObject);
                }
            }
            return instance;
        }
    }
}
