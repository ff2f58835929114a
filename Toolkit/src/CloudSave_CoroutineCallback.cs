/// <summary>
/// Hooks a server coroutine calls when it starts, when it ends, and with info text.
/// </summary>
public interface CloudSave_CoroutineCallback
{
	void OnStartCoroutine(CloudSave_ServerCoroutine coroutine);

	void OnEndCoroutine(CloudSave_ServerCoroutine coroutine);

	void InfoMessage(string strMsg);

	void InfoMessage(string strMsg1, string strMsg2);
}
