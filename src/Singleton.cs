/// <summary>
/// Singleton.
/// Used to avoid writing singleton code over and over again. It is a huge help for rapid prototyping.
/// When tip toeing around performance or memory allocations, just write your own singleton instead.
/// Warning: plain singletons are not scene independent, they carry across scenes.
/// If you want a scene dependent singleton, use a MonoSingleton.
/// </summary>
public class Singleton<T> where T : new()
{
    // static!
    private static T _instance; public static T Instance { get { lock (_lock) { if (_instance == null) _instance = new T(); return _instance; } } }

    /// <summary>
    /// Shared by every Instance call for this T; holding it while checking and creating means
    /// concurrent first calls still build only one T, which then lives for the rest of the process.
    /// </summary>
    private readonly static object _lock = new object();
}
