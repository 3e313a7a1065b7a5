// Stand-in for the Google Play games plug-in's GooglePlayConnection (sign-in to Play Games). There is no
// sign-in server: connect() moves CONNECTING to CONNECTED on the next frame and raises the result.
using System;

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
	public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;

	static GPConnectionState _State = GPConnectionState.STATE_UNCONFIGURED;
	public static GPConnectionState State { get { return _State; } }

	public void connect()
	{
		if (_State == GPConnectionState.STATE_CONNECTED || _State == GPConnectionState.STATE_CONNECTING) return;
		_State = GPConnectionState.STATE_CONNECTING;
	}

	public void Disconnect()
	{
		_State = GPConnectionState.STATE_DISCONNECTED;
	}

	void Update()
	{
		if (_State != GPConnectionState.STATE_CONNECTING) return;
		_State = GPConnectionState.STATE_CONNECTED;
		if (ActionConnectionResultReceived != null) ActionConnectionResultReceived(new GooglePlayConnectionResult { IsSuccess = true });
	}
}

public enum GPConnectionState { STATE_UNCONFIGURED, STATE_DISCONNECTED, STATE_CONNECTING, STATE_CONNECTED }

public class GooglePlayConnectionResult
{
	public bool IsSuccess;
}
