/// <summary>
/// Like Singleton_ except this one is called on the Singletons game object. A singleton object for each script.
/// </summary>
public class MonoSingleton<T> : UnityEngine.MonoBehaviour
    where T : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Static per closed generic type and set when the application quits, after which Instance
    /// returns null for that T.
    /// </summary>
    private static bool applicationIsQuitting = false;

    /// <summary>
    /// When Unity quits, it destroys objects in a random order.
    /// In principle, a Singleton is only destroyed when application quits.
    /// If any script calls Instance after it have been destroyed, 
    ///   it will create a buggy ghost object that will stay on the Editor scene
    ///   even after stopping playing the Application. Really bad!
    /// So, this was made to be sure we're not creating that buggy ghost object.
    /// Calling Instance within OnDestroy will return null.
    /// </summary>
    private static object _lock = new object();

    /// <summary>
    /// Access singleton instance through this propriety.
    /// </summary>
    private static T _instance;
    public static T Instance
    {
        get
        {
            if (applicationIsQuitting)
                return null;

            lock (_lock)
            {
                // A destroyed T compares equal to null under Unity's equality, so it is replaced
                // rather than returned.
                if (_instance == null)
                {
                    _instance = (T)FindObjectOfType(typeof(T));

                    if (_instance == null)
                    {
                        // Every MonoSingleton shares one host object found by the name
                        // "Singletons"; GameObject.Find skips inactive objects, so an inactive
                        // host leads to a new one.
                        var singletons = UnityEngine.GameObject.Find("Singletons");

                        if (singletons == null)
                        {
                            singletons = new UnityEngine.GameObject();
                            singletons.name = "Singletons";
                            // Only a host created here survives scene loads; a "Singletons" object
                            // placed in a scene is used as it is.
                            UnityEngine.Object.DontDestroyOnLoad(singletons);
                        }

                        // Reuses a T already on the host instead of adding a second one.
                        _instance = singletons.GetComponent<T>();
                        if (_instance == null)
                            _instance = singletons.AddComponent<T>();
                    }
                }

                return _instance;
            }
        }
    }

    public void OnApplicationQuit()
    {
        // Runs at quit, before Unity destroys the objects; a T destroyed earlier is replaced.
        applicationIsQuitting = true;
    }
}
