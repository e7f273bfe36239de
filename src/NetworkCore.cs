/*
 * Unity component that survives scene loads and fronts one ServerSocket. SocketStart creates and
 * connects it, NetworkUpdate flushes queued sends from the frame loop, and the receive accessors
 * drain what its background thread queued. The pass-through accessors assume SocketStart has
 * already run.
 */
using UnityEngine;

public class NetworkCore : MonoBehaviour {

	private ServerSocket m_serversocket ;
	
	void Awake()
	{		
		DontDestroyOnLoad(gameObject);	// NetworkCore도 공유되는 오브젝트가 되었다.
	}
	
	// ServerSocket is no component: the quit reaches it through here, while it is connected.
	void OnApplicationQuit()
	{
		if(m_serversocket != null && m_serversocket.GetStatus() == ServerSocket.CONNECTING)
			m_serversocket.OnApplicationQuit();
	}
	
	public OverlapBuff GetRecvData()
	{
		return m_serversocket.GetRecvData();
	}
	
	public int GetRecvDataCount()
	{
		return m_serversocket.GetRecvDataCount();
	}
	
	public void SendServerMsg( OverlapBuff sendBuffer)
	{
		m_serversocket.SendServerMsg( sendBuffer);
	}
	
	public ServerSocket GetSocket()
	{
		return m_serversocket;
	}
	
	public byte SocketStart(string strIp)
	{
		byte bySResult = 0;
		// The socket object is reused on a later call; Init gives it a new socket and resets its
		// status.
		if( m_serversocket == null)
		{
			m_serversocket = new ServerSocket();
		}
		
		bySResult = m_serversocket.Init(strIp);
		return bySResult;
	}
	
	public int GetSocketStatus()
	{
		return m_serversocket.GetStatus();
	}
	
	public OverlapBuff GetBuffer()
	{
		return new OverlapBuff();
	}
	
	/// <summary>
	/// Sends go out only here, on the calling thread, so call it every frame while connected.
	/// </summary>
	public void NetworkUpdate () {
		if(m_serversocket != null)
		{
			m_serversocket.SendProcess();
		}
	}
}
