/*
 * Keeps one TCP connection to the game server. Init connects and starts a background receive
 * thread, which splits incoming bytes into packets, XORs their bodies and queues them under a lock
 * for the main thread to drain. Outgoing packets wait in a queue until SendProcess XORs and sends
 * them. A send error, an out-of-range packet size or a non-timeout socket error calls Shutdown,
 * which nulls the socket so the receive loop then exits.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;

public class ServerSocket
{ 
	/// <summary>
	/// Values of m_Status, returned by GetStatus.
	/// </summary>
	public const int NONE = 0;
	public const int CONNECTING = 1;
	public const int CONNECT_FAIL = 2;
	public const int DISCONNECT = 3;
    // 쓰레드 핸들
    private Thread thrdRecv = null;	
	private int m_Status = NONE;
	/// <summary>
	/// Owned by the receive thread; each consumed packet is shifted off its front.
	/// </summary>
	byte[] recvBuffer = new byte[OverlapBuff.MAX_SOCKBUFFER_SIZE];   
	
	// The socket connected to the server
	private Socket m_sockserver = null;
	private Queue<OverlapBuff> queRecv = new Queue<OverlapBuff>();
	private Queue<OverlapBuff>	queSend  = new Queue<OverlapBuff>();
	
	private string debugString;
	
	// XOR key: 1024 key bytes go here
	private static int[]	StrKey = new int[1024];
	
	public int GetStatus()
	{
		return m_Status;
	}
	
	/// <summary>
	/// Returns NONE after a connect succeeds, CONNECT_FAIL when Connect throws.
	/// </summary>
	public byte Init( string strIp)
	{
		m_Status = NONE;
		
		m_sockserver = new Socket(AddressFamily.InterNetwork,SocketType.Stream, ProtocolType.Tcp ); 
		
		try
		{
			
				// One-second timeout: Receive throws a timeout error instead of blocking forever,
				// which the receive loop ignores, so it wakes to recheck m_sockserver.
				m_sockserver.SetSocketOption( SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, 1000); 
				// GAME_SERVER_HOST (a setting) points the game at another server; the address here stays the default.
				string strHost = Environment.GetEnvironmentVariable("GAME_SERVER_HOST");
				m_sockserver.Connect(string.IsNullOrEmpty(strHost) ? "203.0.113.10" : strHost, 11245 );
				
		}
		catch( Exception e )
		{
			ConsoleMessage( "Exception: " + e.Message );
			m_Status = CONNECT_FAIL;
			return CONNECT_FAIL;
		}
		

		// Create the listenning thread
		if(m_sockserver.Connected)
		{
			thrdRecv = new Thread( new ThreadStart(ReceiveRun) );
			thrdRecv.IsBackground = true;	// the receive thread does not keep the program alive after it quits
			thrdRecv.Start();
			debugString = "Connected";
			m_Status = CONNECTING;
		}
		else
		{
			debugString = "Fail to connect";
			m_Status = CONNECT_FAIL;
			return CONNECTING;
		}
		
		return NONE;
	}
	
	public void OnApplicationQuit()
	{
		Shutdown();
	}
	
	public void SendProcess()
	{
		if( m_sockserver != null )
		{
			for( int i =0; i < queSend.Count; i++)
			{
				OverlapBuff buffer = queSend.Dequeue();
				
				try
				{
					// The body is encrypted in place before the bytes go out.
					PacketXorCrypto( buffer.GetPacketBuff(), (int)buffer.GetTotalBytes());
					m_sockserver.Send(buffer.GetPacketData(), (int)buffer.GetTotalBytes(),0);
				}
				catch(Exception e)
				{
					debugString = "Exception: " + e.Message;
					Shutdown();
				}
			}
		}
	}
	
	/// <summary>
	/// XORs the first nBytes-20 bytes with the repeating 1024-entry key, so nBytes 30 changes bytes
	/// 0 to 9 and 20 or less changes nothing. XOR twice restores the data, so this one routine
	/// serves both directions.
	/// </summary>
	private static void PacketXorCrypto(byte[] strDes, int nBytes)
	{
		nBytes = nBytes - 20;
		for(int i = 0; i < nBytes; i++)
		{
			strDes[i] ^= (byte)StrKey[i%1024];
		}
	}
	
	public void SendServerMsg(OverlapBuff sendBuffer)
	{
		queSend.Enqueue(sendBuffer);
	}
	
	public OverlapBuff GetRecvData()
	{
		// Dequeue throws on an empty queue, so check GetRecvDataCount first; the lock pairs with
		// the receive thread's Enqueue.
		lock(queRecv) return queRecv.Dequeue();
	}
	
	public int GetRecvDataCount()
	{
		lock(queRecv) return queRecv.Count;
	}
	
	public string GetDebugSting()
	{
		return debugString;
	}
	
	/// <summary>
	/// Loops until m_sockserver is null or Receive returns 0, meaning the server closed the
	/// connection.
	/// </summary>
	public void ReceiveRun()
	{
        while (true)
        {
			try
			{
				if(null == m_sockserver)
					break;
				
				int receivedLength = m_sockserver.Receive(recvBuffer);
				if(receivedLength == 0)
					break;
				
				while(receivedLength >= OverlapBuff.MSG_HEADER_SIZE)
				{
					// The first two bytes give the whole packet size, header included.
					ushort wMsgSize = BitConverter.ToUInt16(recvBuffer, 0);
					if(wMsgSize < OverlapBuff.MSG_HEADER_SIZE || wMsgSize > OverlapBuff.MAX_SOCKBUFFER_SIZE)
					{
						ConsoleMessage("Invalid packet size : " + wMsgSize);
						Shutdown();
						break;
					}
					
					OverlapBuff recvbuffer = new OverlapBuff();
					recvbuffer.ResetAll();
					
					// Header layout: size at offset 0, type at 2, checksum at 4, room at 8, user
					// at 12, transmit time at 16.
					recvbuffer.m_PacketBuffer.m_wMsgSize		= wMsgSize;
					recvbuffer.m_PacketBuffer.m_wMsgType		= BitConverter.ToUInt16(recvBuffer, 2);
					recvbuffer.m_PacketBuffer.m_dwChecksum	= BitConverter.ToUInt32(recvBuffer, 4);
					recvbuffer.m_PacketBuffer.m_dwRoomID		= BitConverter.ToUInt32(recvBuffer, 8);
					recvbuffer.m_PacketBuffer.m_dwUserID		= BitConverter.ToUInt32(recvBuffer, 12);
					recvbuffer.m_PacketBuffer.m_dwTransTime	= BitConverter.ToUInt32(recvBuffer, 16);
					// A fixed PACKETBUFFER_SIZE body is copied whatever the packet size.
					Buffer.BlockCopy( recvBuffer, OverlapBuff.MSG_HEADER_SIZE, recvbuffer.m_PacketBuffer.m_Buffer, 0, OverlapBuff.PACKETBUFFER_SIZE);

					// Decryption을 진행.
					PacketXorCrypto(recvbuffer.m_PacketBuffer.m_Buffer, recvbuffer.m_PacketBuffer.m_wMsgSize);
					
					ConsoleMessage("Recv Test receivedLength : " + receivedLength + " MsgSize " + recvbuffer.m_PacketBuffer.m_wMsgSize);
					
					lock(queRecv) queRecv.Enqueue(recvbuffer);
					
					// A 300-byte read holding packets of 120 and 180 leaves 180 after the first
					// pass, shifted to offset 0 for the next.
					receivedLength -= recvbuffer.m_PacketBuffer.m_wMsgSize;
					Buffer.BlockCopy( recvBuffer, recvbuffer.m_PacketBuffer.m_wMsgSize, recvBuffer, 0, OverlapBuff.MAX_SOCKBUFFER_SIZE-recvbuffer.m_PacketBuffer.m_wMsgSize);

				}
			}
			catch(SocketException e)
			{
				// 10060 / 10035 are the Windows codes of the receive timeout; elsewhere the same timeout has other codes.
				if(e.ErrorCode != 10060 && e.ErrorCode != 10035 && e.SocketErrorCode != SocketError.TimedOut && e.SocketErrorCode != SocketError.WouldBlock)
				{
					ConsoleMessage( "Exception: " + e.Message );
					
					Shutdown();
				}		
			}
        }
	}
	
	
	
	private void ConsoleMessage(string msg)
	{
		Debug.Log( msg);
	}
	
	/// <summary>
	/// Called from the main thread in SendProcess and from the receive thread; nulling m_sockserver
	/// is what ends ReceiveRun.
	/// </summary>
	private void Shutdown()
	{	
		m_Status = DISCONNECT;
		// Shut the socket down
		if(m_sockserver!= null)
		{
			m_sockserver.Shutdown(SocketShutdown.Both);
			m_sockserver = null;
		}
		debugString = "m_Status : "+m_Status;
	}
	
}
