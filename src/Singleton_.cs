/// <summary>
/// Lock singleton.
/// Used to avoid creating a GameObject and attaching the component for each instance.
/// </summary>
public class Singleton_<T> : UnityEngine.MonoBehaviour
    where T : UnityEngine.MonoBehaviour
{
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
    static T _instance;
    /// <summary>
    /// Tries the cached instance, then any active T in the loaded scenes, and only then builds a
    /// new GameObject named "(singleton) " plus the type name, which DontDestroyOnLoad keeps across
    /// scene loads.
    /// </summary>
    public static T I { get { if (applicationIsQuitting) { return null; } lock (_lock) { if (_instance == null) { _instance = (T)FindObjectOfType(typeof(T)); if (_instance == null) { var singleton = new UnityEngine.GameObject(); _instance = singleton.AddComponent<T>(); singleton.name = "(singleton) " + typeof(T).ToString(); UnityEngine.Object.DontDestroyOnLoad(singleton); } } return _instance; } } }
    /// <summary>
    /// Runs at quit, before Unity destroys the objects, so a scene unload leaves the flag unset.
    /// </summary>
    public void OnApplicationQuit() { applicationIsQuitting = true; }
}
