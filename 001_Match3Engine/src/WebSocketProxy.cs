/*
 * Thin wrapper over a BestHTTP WebSocket that checks the URL scheme up front and builds the socket
 * only in Connect. Callers must assign the public handler fields first, because Connect copies
 * them onto the socket at that moment.
 */
using BestHTTP.WebSocket;
using System;
using BestHTTP;
using UnityEngine;

public sealed class WebSocketProxy {
	
	WebSocket _socket;
	Uri _url;
    
	public OnWebSocketBinaryDelegate OnBinary;
	public OnWebSocketMessageDelegate OnMessage;
	public OnWebSocketOpenDelegate OnOpen;
	public OnWebSocketErrorDelegate OnError;
	public OnWebSocketLowConnectionDelegate OnLowConnection;

	public WebSocketProxy (Uri url) {
		HTTPManager.Logger.Level = BestHTTP.Logger.Loglevels.None;
		
		_url = url;
		var scheme = _url.Scheme;

		// Only ws and wss are accepted; any other scheme makes the constructor throw
		// ArgumentException.
		if (!scheme.Equals ("ws") && !scheme.Equals ("wss")) {
    		throw new ArgumentException("Unsupported protocol: " + scheme);
		}
	}

	/// <summary>
	/// _socket exists only after Connect, so IsOpen, Send and Close need Connect to have run.
	/// </summary>
	public bool IsOpen {
		get { return _socket.IsOpen; }
	}

	public void Connect () {
		_socket = new WebSocket(_url);

		// Pings every 3000 ms, closes after 10 seconds with no message and reports a low
		// connection after 3 seconds.
		_socket.PingFrequency = 3000;
		_socket.StartPingThread = true;
		_socket.CloseAfterNoMesssage = TimeSpan.FromSeconds(10);
		_socket.LowConnectionTime = TimeSpan.FromSeconds(3);
		_socket.OnBinary = OnBinary;
		_socket.OnMessage = OnMessage;
		_socket.OnOpen = OnOpen;
		_socket.OnError = OnError;
		_socket.OnLowConnection = OnLowConnection;
		_socket.Open();
	}

	public void Send (byte [] buffer) {
    	_socket.Send (buffer);
	}

	public void Close () {
    	_socket.OnBinary = null;
		_socket.OnMessage = null;
		_socket.OnOpen = null;
		_socket.OnError = null;
		_socket.OnLowConnection = null;

    	_socket.Close();
	}
}
