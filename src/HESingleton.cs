using UnityEngine;

/// <summary>
/// Base of the scene singletons. Instance finds the scene's object lazily and caches it, so it works
/// before that object's own Awake (subclasses declare their own Awake) and from other objects' Awake.
/// A destroyed cached object compares equal to null, so it is looked up again. Only the data-less
/// singletons are created when the scene holds none.
/// </summary>
public class HESingleton<T> : MonoBehaviour where T : HESingleton<T>
{
    private static T m_Instance;

    public static T Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType<T>();
                if (m_Instance == null && CanCreate())
                {
                    m_Instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
            }
            return m_Instance;
        }
    }

    /// <summary>
    /// Singletons whose state is all in storage or in files may be created; the others hold data
    /// serialized in the scene, which a fresh object would not have.
    /// </summary>
    private static bool CanCreate()
    {
        return typeof(T) == typeof(LocalDataManager)
            || typeof(T) == typeof(HELocalization)
            || typeof(T) == typeof(FoodsLoader);
    }
}
