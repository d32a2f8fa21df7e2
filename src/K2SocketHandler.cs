/*
 * Abstract base sharing a connected flag and an InputHandler that socket classes report connection
 * changes and packets to.
 */
using UnityEngine;
using BestHTTP.WebSocket;

public abstract class K2SocketHandler {
	public bool mConnected = false;
	public const int TIMEOUT_MILLISECONDS = 5000;
	public const int MAX_BUFFER_SIZE = 12048;

	public InputHandler mHandler = new InputHandler();

	protected K2SocketHandler() {
	}

	public void SuperLog(string msg) {
	}
}
