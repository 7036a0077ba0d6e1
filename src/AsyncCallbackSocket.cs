/*
 * Connects a TCP socket asynchronously, rebuilds incoming bytes into length-prefixed packets, and
 * sends byte arrays either at once or from a queue. Connect opens a fresh socket and starts
 * BeginConnect. On success, ConnectCallback starts the receive loop. Each ReceiveSocket call
 * appends the bytes it read to the shared cache, passes every complete packet to OnReciveData,
 * then issues the next BeginReceive. Queued messages leave only when CheckService runs while
 * connected. Every status change or failure goes through UpdateConnStatus to the
 * OnUpdateConnStatus handler.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using UnityEngine;

public class AsyncCallbackSocket : ZenretecSocket
{
    /// <summary>
    /// The finalizer drops the read buffer and empties any queued outgoing messages.
    /// </summary>
    ~AsyncCallbackSocket()
	{
        this.readbuff = null;
        if (this.sendMsgList != null)
		{
            this.sendMsgList.Clear();
        }
    }

    public override bool IsSocketConnected
	{
		get
		{
			return this.mSocket != null && this.mSocket.Connected;
		}
	}

	public override IPEndPoint IpEndPoint
	{
		get
		{
			return this.ipEndPoint;
		}
	}

	public AsyncCallbackSocket()
	{
		this.TAG = "<AsyncCallbackSocket>";
	}

	public void Connect(IPEndPoint ipEndPoint)
	{
		if (ipEndPoint == null)
		{
			Debug.LogError(this.TAG + "Function:Connection >> Connection ipAndPort = null");
			return;
		}
		try
		{
			if (this.IsSocketConnected)
			{
				// Captured first because CloseSocket sets mSocket to null before the Disconnected
				// report below is built.
				EndPoint lastLocalEndPoint = this.mSocket.LocalEndPoint;
				this.CloseSocket(string.Concat(new object[]
				{
					this.TAG,
					"Function:Connection >> Reconnecting, Close last time Connected Socket：LocalEndPoint=",
					this.mSocket.LocalEndPoint,
					"  Time=",
					DateTime.Now
				}));
				this.UpdateConnStatus(SocketStatus.Disconnected, string.Concat(new object[]
				{
					this.TAG,
					"Function:Connection >> Reconnecting, Close last time Connected Socket：LocalEndPoint=",
					lastLocalEndPoint
				}), null);
			}
			this.ipEndPoint = ipEndPoint;
			this.IP = ipEndPoint.ToString();
			// Clearing the cache keeps a partial packet left over from the old connection from
			// being read as the start of the new stream.
			if (this.cache != null)
			{
				this.cache.Clear();
			}
			this.mSocket = new Socket(this.ipEndPoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
			this.UpdateConnStatus(SocketStatus.Connecting, "Connecting", null);
			// The new socket is passed as state, so the callback finishes the connect on this
			// socket even if mSocket is replaced later.
			this.mSocket.BeginConnect(this.ipEndPoint, new AsyncCallback(this.ConnectCallback), this.mSocket);
		}
		catch (Exception ex)
		{
			this.UpdateConnStatus(SocketStatus.ConnectError, this.TAG + "Functon：Connection >> ERROR when Connecting！", ex);
		}
	}

	public override void Connect(IPEndPoint ipEndPoint, bool useConnectTimeOut = false)
	{
		this.Connect(ipEndPoint);
		// The timeout flag only produces a log line; Connect behaves the same either way.
		if (useConnectTimeOut)
		{
			ZenretecSocket.DebugLog("useConnectTimeOut Not Enable !!!");
		}
	}

	private void ConnectCallback(IAsyncResult ar)
	{
		try
		{
			Socket socket = ar.AsyncState as Socket;
			socket.EndConnect(ar);
			if (socket == null || !socket.Connected)
			{
				this.UpdateConnStatus(SocketStatus.ConnectFail, this.TAG + "Functon：ReceiveSocket. >> Connecting Failed！   Maybe  mSocket==null ,or mSocket.Connected=false ", null);
			}
			else
			{
                connected = true;
				this.UpdateConnStatus(SocketStatus.Connected, "Connected : [[Local_IP=" + socket.LocalEndPoint.ToString() + ",    Remote_IP=" + socket.RemoteEndPoint.ToString() + "]]", null);
				// This starts the receive loop that ReceiveSocket keeps going by issuing its own
				// BeginReceive.
				socket.BeginReceive(this.readbuff, 0, this.readbuff.Length, SocketFlags.None, new AsyncCallback(this.ReceiveSocket), socket);
			}
		}
		catch (Exception ex)
		{
			this.UpdateConnStatus(SocketStatus.ConnectError, this.TAG + "Functon：ConnectCallback >> Exception When Connecting！" + ex.Message, ex);
		}
	
    }
	/// <summary>
	/// This file only ever sets this field to true.
	/// </summary>
	public bool connected;

	private void ReceiveSocket(IAsyncResult ar)
	{
		// Holds -1 until EndReceive writes the real error, so the exception log still has a value
		// to print.
		SocketError socketError = (SocketError)(-1);
		try
		{
			Socket socket = ar.AsyncState as Socket;
			if (socket == null || !socket.Connected)
			{
				this.UpdateConnStatus(SocketStatus.Disconnected, this.TAG + "Functon：ReceiveSocket. Receive Msg Failed!。 >> Maybe  mSocket==null ,or mSocket.Connected=false ", null);
			}
			else
			{
				int bytesRead = socket.EndReceive(ar, out socketError);
				// Reading zero bytes means the peer closed the connection; returning here stops
				// the receive loop.
				if (bytesRead <= 0)
				{
					this.UpdateConnStatus(SocketStatus.Disconnected, this.TAG + "Functon：ReceiveSocket >> Remote closed the connection. SocketError=" + socketError, null);
					return;
				}
				// The bytes are copied out because the next BeginReceive reuses readbuff.
				byte[] received = new byte[bytesRead];
				Buffer.BlockCopy(this.readbuff, 0, received, 0, bytesRead);
				this.cache.AddRange(received);
				do
				{
					if (this.cache.Count < 4)
					{
						break;
					}
					// The 4-byte length header is decoded in machine byte order. Example: 14
					// cached bytes with header 6 give a packet of bytes 4–9, and 10 bytes are
					// removed. The 4 that remain do not satisfy Count > 4, so they wait for the
					// next receive.
					int count = BitConverter.ToInt32(this.cache.GetRange(0, 4).ToArray(), 0);
					// The body is incomplete; the bytes stay cached until more data arrives.
					if (count > this.cache.Count - 4)
					{
						break;
					}
					byte[] packet = this.cache.GetRange(4, count).ToArray();
					lock (this.cache)
					{
						this.cache.RemoveRange(0, count + 4);
					}
					this.OnReciveData(packet);
				}
				while (this.cache.Count > 4);
				socket.BeginReceive(this.readbuff, 0, this.readbuff.Length, SocketFlags.None, new AsyncCallback(this.ReceiveSocket), socket);
			}
		}
		catch (Exception ex)
		{
			this.UpdateConnStatus(SocketStatus.ConnectError, string.Concat(new object[]
			{
				this.TAG,
				" Functon：ReceiveSocket >> Recieve Msg abnormal！SocketError=",
				socketError,
				",",
				ex.Message
			}), ex);
		}
	}

	public override void SendMessage(byte[] jsonMessage, bool isAsync = false)
	{
		this.Send(jsonMessage, isAsync);
	}

	/// <summary>
	/// With isAsync, the message only joins sendMsgList and waits for CheckService. Otherwise it is
	/// sent now with a blocking send.
	/// </summary>
	public void SendMessage(MsgObject msgObject, bool isAsync = false)
	{
		if (msgObject == null)
		{
			return;
		}
		if (isAsync)
		{
			this.sendMsgList.Add(msgObject);
		}
		else
		{
			this.Send(msgObject.Data, false);
		}
	}

	private void Send(byte[] msg, bool isAsyncSend = true)
	{
		if (this.mSocket == null || !this.mSocket.Connected)
		{
			this.UpdateConnStatus(SocketStatus.Disconnected, this.TAG + "Functon：Send. Send Msg Failed。 >> Maybe  mSocket==null ,or mSocket.Connected=false ", null);
		}
		else
		{
			try
			{
				// Framing happens before the empty check, but null or empty messages return
				// without sending anything.
				byte[] framed = ZenretecSocket.Lencode(msg);
				if (msg == null || msg.Length == 0)
				{
					return;
				}
				if (isAsyncSend)
				{
					this.mSocket.BeginSend(framed, 0, framed.Length, SocketFlags.None, new AsyncCallback(this.sendCallback), this.mSocket);
				}
				else
				{
					this.mSocket.Send(framed);
				}
				this.Log(string.Concat(new object[]
				{
					this.TAG,
					" Functon：[Send]  >> isAsyncSend = ",
					isAsyncSend,
					",msg len=",
					msg.Length
				}));
			}
			catch (Exception ex)
			{
				// A one-byte message holding 49 gets its own error text; both branches report
				// ConnectError.
				if (msg.Length == 1 && msg[0] == 49)
				{
					this.UpdateConnStatus(SocketStatus.ConnectError, this.TAG + " Functon：Send >> Abnormal When Send Msg！ Send HeartBeat" + ex.Message, ex);
				}
				else
				{
					this.UpdateConnStatus(SocketStatus.ConnectError, this.TAG + " Functon：Send >> Abnormal When Send Msg！ " + ex.Message, ex);
				}
			}
		}
	}

	private void sendCallback(IAsyncResult ar)
	{
		Socket socket = ar.AsyncState as Socket;
		SocketError socketError = (SocketError)(-1);
		// Only errors are logged; a failed asynchronous send does not change the connection
		// status.
		socket.EndSend(ar, out socketError);
		if (socketError != SocketError.Success)
		{
			Debug.Log(this.TAG + "Function:sendCallback  SocketError=" + socketError);
		}
	}

	public override void CloseSocket(string msg = "")
	{
		// The cache is cleared even when there is no socket. Disconnected is reported before
		// Close, while the endpoint is still readable.
		this.cache.Clear();
		if (this.mSocket != null)
		{
			if (this.mSocket.Connected)
			{
				msg = string.Concat(new object[]
				{
					this.TAG,
					":CloseSocket  >> msg:",
					msg,
					"   [[Local_IP=",
					this.mSocket.LocalEndPoint,
					",    Remote_IP=",
					this.ipEndPoint,
					"]]"
				});
			}
			else
			{
				msg = string.Concat(new object[]
				{
					this.TAG,
					":CloseSocket  >> msg:",
					msg,
					"   [[Local_IP= ?????  ,   Remote_IP=",
					this.ipEndPoint,
					"]]"
				});
			}
			this.UpdateConnStatus(SocketStatus.Disconnected, msg, null);
			this.mSocket.Close();
			// Nulling the socket makes IsSocketConnected false until the next Connect.
			this.mSocket = null;
		}
	}

	protected override void UpdateConnStatus(SocketStatus status, string msg = "", Exception ex = null)
	{
		if (this.OnUpdateConnStatus != null)
		{
			this.OnUpdateConnStatus(this, status, msg, ex);
		}
	}

	/// <summary>
	/// Sends at most currLength queued messages, oldest first, always taking index 0. Example: with
	/// 5 queued and currLength 2, two go out asynchronously and 3 remain. When not connected, it
	/// returns false and leaves the queue untouched.
	/// </summary>
	public bool CheckService(int currLength)
	{
		if (!this.IsSocketConnected)
		{
			return false;
		}
		for (int sendCount = Mathf.Min(this.sendMsgList.Count, currLength), i = 0; i < sendCount; i++)
		{
			MsgObject msgObject = this.sendMsgList[0];
			this.Send(msgObject.Data, true);
			this.sendMsgList.RemoveAt(0);
		}
		return true;
	}

	public void Log(string msg)
	{
		if (AsyncCallbackSocket.showLog)
		{
			Debug.Log(msg);
		}
	}

	/// <summary>
	/// Limits the bytes per receive, not the packet size, because the cache joins reads across
	/// calls.
	/// </summary>
	private byte[] readbuff = new byte[1024];

	public List<MsgObject> sendMsgList = new List<MsgObject>();

	public string IP = "";

	/// <summary>
	/// Controls whether Log writes anything; it is shared by all instances.
	/// </summary>
	public static bool showLog = false;
}
