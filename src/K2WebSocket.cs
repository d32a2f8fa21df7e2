/*
 * Speaks a binary framing protocol over a WebSocket and passes connection changes and decoded
 * packets to the shared handler's InputHandler. Connect opens the socket and wires its events, and
 * OnOpen sets the connected flag. OnClosed, OnError or a throwing Send clear that flag and report
 * a disconnect. OnBinaryReceived splits incoming binary messages into frames through
 * ProcessReceiveData, and a frame cut across messages waits in mByteLeftPrev until the next
 * message is prefixed with it.
 */
using System;
using UnityEngine;
using BestHTTP.WebSocket;
using ProtoBuf;

class K2WebSocket : RawSocket {

	WebSocket socket = null;

	byte[] mByteLeftPrev = null;

	public K2WebSocket(K2SocketHandler handler) {
		this.handler = handler;
	}



	public override void Close() {
		
	}
	
	public override void Connect(string host, int port) {
		Debug.Log("WebSocket  connect");
		// Handlers come off before Close so that events from the old socket cannot run OnClosed or
		// OnError, which would null the new socket field.
		if (socket != null) {
			socket.OnBinary -= OnBinaryReceived;
			socket.OnOpen -= OnOpen;
			socket.OnMessage -= OnMessageReceived;
			socket.OnClosed -= OnClosed;
			socket.OnError -= OnError;
			socket.Close();
			socket = null;
		}
		
		// Create the WebSocket instance
		socket = new WebSocket(new Uri("ws://" + host + ":" + (port + 100) + "/websocket"), String.Empty, String.Empty);
		socket.OnBinary += OnBinaryReceived;
		// Subscribe to the WS events
		socket.OnOpen += OnOpen;
		socket.OnMessage += OnMessageReceived;
		socket.OnClosed += OnClosed;
		socket.OnError += OnError;
		// Start connecting to the server
		socket.Open();

	}




	void OnOpen(WebSocket ws) {
		Debug.Log("-WebSocket Open!\n");
		if (socket != null && socket.IsOpen) {
			//Changement de status
			handler.mConnected = true;
			handler.mHandler.processConnectStatus(true);
			
		} else {
			Debug.Log("Socket connect fail, retryingg");
		}
	}

	void OnMessageReceived(WebSocket ws, string message) {
		Debug.Log("-Message received: " + message);
	}

	void OnClosed(WebSocket ws, UInt16 code, string message) {
		Debug.Log("-WebSocket closed! Code:   " + code + "Message: " + message);
		socket = null;
		// The flag check reports the disconnect only while the flag is set, so a close after an
		// error or failed send does not report it again.
		if (handler.mConnected) {
			handler.mConnected = false;
			handler.mHandler.processDisConnectRead();
		}

	}

	void OnError(WebSocket ws, Exception ex) {
		string errorMsg = string.Empty;
		if (ws.InternalRequest.Response != null) {
			errorMsg = string.Format("Status Code from Server: {0} and Message: {1}", ws.InternalRequest.Response.StatusCode, ws.InternalRequest.Response.Message);
		}
		Debug.Log("-An error occured: {0}\n" + (ex != null ? ex.Message : "Unknown Error " + errorMsg));
		socket = null;
		if (handler.mConnected) {
			handler.mConnected = false;
			handler.mHandler.processDisConnectRead();
		}
	}

	public void OnBinaryReceived(WebSocket ws, byte[] data) {
		Debug.Log("binary received");
		if(data != null && data.Length > 0) {
			
			Debug.Log("process binary " + data.Length);
			if (mByteLeftPrev != null) {
				data = Combine(mByteLeftPrev, data);
				mByteLeftPrev = null;
			}
			// Each pass parses one frame from the front and keeps the bytes after it. A
			// non-positive result ends the loop, and any incomplete frame has already been saved
			// in mByteLeftPrev by then.
			while (data.Length > 0) {
				int used = ProcessReceiveData(data, 0, 0, data.Length);
				if (used <= 0)
					break;
				byte[] rest = new byte[data.Length - used];
				Buffer.BlockCopy(data, used, rest, 0, rest.Length);
				data = rest;
			}
		} else {
			Debug.Log("NUll data");
		}
		
	}

	public override void Receive() {

	}

	

	/// <summary>
	/// Returns the bytes consumed by one frame, or -1. A frame is a two-byte UTF-8 magic, then a
	/// four-byte big-endian payload length, then the payload. The caller passes offset 0, and dummy
	/// is not read.
	/// </summary>
	int ProcessReceiveData(byte[] buffer, int offset, int dummy, int totalTransfered) {

		try {
			int readTotal = 0;
			// There are too few bytes for a header, so the whole buffer is saved to be prefixed to
			// the next message.
			if (buffer.Length < BoomConfig.requireByteReadMin) {
				mByteLeftPrev = buffer;
				Debug.Log("Read min");
				return -1;
			}

			byte[] magicLength = new byte[2];
			Buffer.BlockCopy(buffer, offset, magicLength, 0, 2);
			offset += 2;

			string magic = System.Text.Encoding.UTF8.GetString(magicLength, 0, 2);

			byte[] lengthArr = new byte[4];
			Buffer.BlockCopy(buffer, offset, lengthArr, 0, 4);

			offset += 4;

			// The length comes most significant byte first, so bytes 00 00 01 2C read as 300 after
			// the reversal on little-endian hosts.
			if (BitConverter.IsLittleEndian)
				Array.Reverse(lengthArr);
			int length = BitConverter.ToInt32(lengthArr, 0);



			if (!BoomConfig.magics.Contains(magic)) {
				Debug.Log("-------------------------------------------------------------------------------------------------- Magic fail:" + magic);
				return -1;
			}



			if (length > 1000000) {
				Debug.Log("=============================Length too looooooooooooooooooooong");
				return -1;
			}

			int remainingLength = totalTransfered - offset;
			if (remainingLength < length) {
				Debug.Log("------ Not receive enough datappppppppppppppppppppppppppppppppppppppppppppppppppppppppppppppppppppppppppppppppppppppppppppppp" + " : " + remainingLength + " vs :" + length);
				// Saves the partial payload together with the requireByteReadMin bytes before it,
				// so these bytes are parsed again from that point once more data arrives.
				mByteLeftPrev = new byte[remainingLength + BoomConfig.requireByteReadMin];
				Buffer.BlockCopy(buffer, offset - BoomConfig.requireByteReadMin, mByteLeftPrev, 0, remainingLength + BoomConfig.requireByteReadMin);

				return -1;
			}

			//Get the whole package
			byte[] serializeDatas = new byte[length];
			Buffer.BlockCopy(buffer, offset, serializeDatas, 0, length);
			// The consumed count is requireByteReadMin plus the payload length, which the caller
			// uses to slice this frame off.
			readTotal += BoomConfig.requireByteReadMin + length;



			K2Packet packet = new K2Packet(serializeDatas);
			handler.mHandler.ProcessPacket(magic, packet);



			return readTotal;
		} catch (Exception ex) {
			Debug.Log("oooooooooooooooooooooooochoboooooooooooooooooooooooooooooooooooooooooooooooooooooooooooooooo");
			Debug.Log(ex.ToString());
			return -1;
		}

	}

	public static byte[] Combine(byte[] first, byte[] second)
	{
		byte[] ret = new byte[first.Length + second.Length];
		Buffer.BlockCopy(first, 0, ret, 0, first.Length);
		Buffer.BlockCopy(second, 0, ret, first.Length, second.Length);
		return ret;
	}





	//send
	public override void Send(byte[] data) {
		Debug.Log("------- Sending :");

		try {
			// A send without a socket is dropped, and a throwing send is handled as a disconnect.
			if (socket == null)
				return;
			socket.Send(data);
		} catch (Exception ex) {
			if (handler.mConnected) {
				handler.mConnected = false;
				handler.mHandler.processDisConnectRead();
			}
			Debug.Log("SEND error " + ex.ToString());
		}
	}
}
