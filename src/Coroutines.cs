/*
 * Starts and stops coroutines on the shared _Coroutines instance through static calls.
 */
using System.Collections;

public static class Coroutines
{
	public static void Start(IEnumerator method)
    {
		_Coroutines.Instance.StartCoroutine(method);
    }

	public static void Stop(IEnumerator method)
    {
		_Coroutines.Instance.StopCoroutine(method);
    }
}
