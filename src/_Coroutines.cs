/// <summary>
/// Its protected constructor keeps outside code from creating it; Coroutines reaches it through
/// Instance.
/// </summary>
public class _Coroutines : MonoSingleton<_Coroutines>
{
    protected _Coroutines() { }
}
