/*
 * Builds and parses binary messages made of a 20-byte header plus a body of up to 10220 bytes,
 * held in PACKETDATA. InitMsg or ResetAll allocates the body. Add methods append at m_wMsgSize and
 * Insert methods patch earlier offsets. EndMsgMaking then adds the header length, and
 * GetPacketData flattens everything into one array. Get methods without a position read in order
 * from the m_iGetPos cursor, while the overloads that take a position read in place. Integers are
 * swapped between host and network order through IPAddress.
 */
using UnityEngine;
using System;
using System.Net;
using System.Runtime.InteropServices;

public class OverlapBuff
{
    public const int MAX_SOCKBUFFER_SIZE = 10240;
	public const int MAX_PACKET_SIZE	= 1024;
	public const int MSG_HEADER_SIZE	= 20;
	/// <summary>
	/// 10240 - 20 = 10220 bytes of body, so header plus body fills MAX_SOCKBUFFER_SIZE exactly.
	/// </summary>
	public const int PACKETBUFFER_SIZE = MAX_SOCKBUFFER_SIZE - MSG_HEADER_SIZE;
	
	/// <summary>
	/// Pack = 1 leaves no padding, so the header fields sum to MSG_HEADER_SIZE (2+2+4+4+4+4 = 20).
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct PACKETDATA
	{		
		/// <summary>
		/// Counts body bytes written so far and doubles as the next write offset; it includes the
		/// header only after EndMsgMaking.
		/// </summary>
		public ushort m_wMsgSize;
		public ushort m_wMsgType;
		public uint m_dwChecksum;
		public uint m_dwRoomID;
		public uint m_dwUserID;
		public uint m_dwTransTime;
		
		[MarshalAs(UnmanagedType.ByValArray, SizeConst =  PACKETBUFFER_SIZE)]
		public byte[]	m_Buffer;
	};
	public PACKETDATA	m_PacketBuffer;
	
	/// <summary>
	/// Read cursor into the body for the Get methods that take no position; ResetAll sets it to 0.
	/// </summary>
	private int	m_iGetPos;
	private uint m_TotalBytes;
	
	public OverlapBuff()
	{
		
	}
	
	/// <summary>
	/// The casts to signed types only reinterpret bits for IPAddress, which swaps bytes on
	/// little-endian hosts and leaves them unchanged on big-endian ones.
	/// </summary>
	private ushort htons(ushort msgType)
	{
		return (ushort)IPAddress.HostToNetworkOrder((short)msgType);
	}
	
	private ushort ntohs(ushort msgType)
	{
		return (ushort)IPAddress.NetworkToHostOrder((short)msgType);
	}

	private uint htonl(uint msgType)
	{
		return (uint)IPAddress.HostToNetworkOrder((int)msgType);
	}
	
	private uint ntohl(uint msgType)
	{
		return (uint)IPAddress.NetworkToHostOrder((int)msgType);
	}

	private long htonll(long msgType)
	{
		return (long)IPAddress.HostToNetworkOrder(msgType);
	}
	
	private long ntohll(long msgType)
	{
		return (long)IPAddress.NetworkToHostOrder(msgType);
	}
	
	
	public void COverlapBuff()
	{
	
	}
	
	public void SetTotalBytes(uint dwTotalBytes)
	{
		m_TotalBytes = dwTotalBytes;
	}
	
	public uint GetTotalBytes()
	{
		return m_TotalBytes;
	}	
	
	public ushort GetMessageType()
	{
		return ntohs(m_PacketBuffer.m_wMsgType);
	}
	public void SetMessageType(ushort msgType)
	{
		m_PacketBuffer.m_wMsgType = htons(msgType);
	}
	
	public void EndMsgMaking()
	{
		// 전체 메시지의 바이트수를 계산해서 SetTotalBytes 를 호출해서 설정해주는 함수
		// m_wMsgSize는 패킷 헤더까지 포함하지 않으므로 요걸 호출할때는 m_wMsgSize => 패킷헤더길이 를 포함해서 설정해주어야 한다.
		m_PacketBuffer.m_wMsgSize+= MSG_HEADER_SIZE;
		// For example, a 12-byte body gives 32; a second call would add 20 again.
		SetTotalBytes(m_PacketBuffer.m_wMsgSize);
	}


	public void InitMsg(ushort msgType)
	{
		ResetAll();
		SetMessageType(msgType);	//m_overlap.m_PacketBuffer.m_wMsgType 설정		
	}
	
	/// <summary>
	/// m_Buffer stays null until this runs, so InitMsg or ResetAll must come before any Add or Get;
	/// RoomID and TransTime keep their previous values.
	/// </summary>
	public void ResetAll()
    {
        // 데이터를 저장할 버퍼 메모리 공간 할당
        
        
		m_PacketBuffer.m_Buffer = new byte[OverlapBuff.PACKETBUFFER_SIZE];
        m_PacketBuffer.m_wMsgSize = 0;
        m_PacketBuffer.m_wMsgType = 0;
        m_PacketBuffer.m_dwChecksum = 0;
        m_PacketBuffer.m_dwUserID = 0;
        m_TotalBytes = 0;
		m_iGetPos = 0;
    }

	public void AddByte(byte btMsg)
	{
		m_PacketBuffer.m_Buffer[m_PacketBuffer.m_wMsgSize] = btMsg;
		m_PacketBuffer.m_wMsgSize+=1;
	}
	
	public void InsertByte(ushort wPos, byte btMsg)
	{
		m_PacketBuffer.m_Buffer[wPos] = btMsg;
	}
	
	public void AddWord(ushort wMsg)
	{
		// Swapping before BitConverter makes the two bytes come out most significant first on a
		// little-endian host.
		byte[] tmpw = BitConverter.GetBytes(htons(wMsg));
		for (int i=0; i<2; i++) 
		{
		    	AddByte(tmpw[i]);
		} 
	}
	
	/// <summary>
	/// Overwrites bytes at wPos without touching m_wMsgSize, so it can fill space already reserved
	/// with AddWord.
	/// </summary>
	public void InsertWord(ushort wPos, ushort wMsg)
	{
		byte[] tmpw = BitConverter.GetBytes(htons(wMsg));
		for (int i=0; i<2; i++) 
		{
			m_PacketBuffer.m_Buffer[wPos+i] = tmpw[i];
		}		
	}
	
	public void AddDword(uint dwMsg)
	{
		byte[] tmpd = BitConverter.GetBytes(htonl(dwMsg));
		for (int i=0; i<4; i++) 
		{
		    	AddByte(tmpd[i]);
		} 
	}
	
	public void InsertDword(ushort wPos, uint dwMsg)
	{
		byte[] tmpd = BitConverter.GetBytes(htonl(dwMsg));
		for (int i=0; i<4; i++) 
		{
			m_PacketBuffer.m_Buffer[wPos+i] = tmpd[i];
		}
	}
	
	public void AddLongLong(long lMsg)
	{
		byte[] tmpd = BitConverter.GetBytes(htonll(lMsg));
		for (int i=0; i<8; i++) 
		{
		    	AddByte(tmpd[i]);
		} 
	}
	
	public void InsertLongLong(ushort wPos, long lMsg)
	{
		byte[] tmpd = BitConverter.GetBytes(htonll(lMsg));
		for (int i=0; i<8; i++) 
		{
			m_PacketBuffer.m_Buffer[wPos+i] = tmpd[i];
		}
	}
	

	/// <summary>
	/// Code page 1200 is UTF-16 little-endian, and the cursor advances by nSize, not by the encoded
	/// length: "ab" encodes to 4 bytes, so with nSize 10 the field spans 10 bytes and the last 6
	/// stay zero from ResetAll.
	/// </summary>
	public void AddArray(string src, int nSize)
	{
		System.Text.Encoding euckr = System.Text.Encoding.GetEncoding(1200);
		byte[] tmpArray = euckr.GetBytes(src);
		
		Buffer.BlockCopy( tmpArray, 0, m_PacketBuffer.m_Buffer, m_PacketBuffer.m_wMsgSize, tmpArray.Length);
		m_PacketBuffer.m_wMsgSize+=(ushort)nSize;		
	}

	public byte GetByte()
	{
		byte btMsg;
		btMsg = m_PacketBuffer.m_Buffer[m_iGetPos];
		m_iGetPos++;
		return btMsg;
	}
	
	public byte GetByte(int nPos)
	{
		byte btMsg;
		btMsg = m_PacketBuffer.m_Buffer[nPos];
		return btMsg;
	}
	
	public ushort GetWord()
	{
		ushort wMsg;
		
        wMsg = ntohs(BitConverter.ToUInt16(m_PacketBuffer.m_Buffer, m_iGetPos));
		m_iGetPos+=2;
		
		return wMsg;
	}

	public ushort GetWord(int nPos)
	{
		ushort wMsg;
		wMsg = ntohs(BitConverter.ToUInt16(m_PacketBuffer.m_Buffer, nPos));

		return wMsg;
	}

	
	public uint GetDWord()
	{
		uint dwMsg;
		
		dwMsg = ntohl(BitConverter.ToUInt32(m_PacketBuffer.m_Buffer, m_iGetPos));
		m_iGetPos+=4;
		return dwMsg;
	}
	
	public uint GetDWord(int nPos)
	{
		uint dwMsg;
		
		dwMsg = ntohl(BitConverter.ToUInt32(m_PacketBuffer.m_Buffer, nPos));

		return dwMsg;
	}

	
	public long GetLongLong()
	{
		long lMsg;
		
		lMsg = ntohll(BitConverter.ToInt64(m_PacketBuffer.m_Buffer, m_iGetPos));
		m_iGetPos+=8;
		
		
		return lMsg;
	}
	
	public long GetLongLong(int nPos)
	{
		long lMsg;
		
		lMsg = ntohll(BitConverter.ToInt64(m_PacketBuffer.m_Buffer, nPos));
		return lMsg;
	}
	
	
	/// <summary>
	/// size is a byte count, so an even value is needed for whole UTF-16 characters; the cursor
	/// advances by size.
	/// </summary>
	public string GetArray(int size)
	{
		System.Text.Encoding euckr = System.Text.Encoding.GetEncoding(1200);
		byte[] tmpArray = new byte[size];
		
		Buffer.BlockCopy(m_PacketBuffer.m_Buffer, m_iGetPos, tmpArray, 0, size);
		
		m_iGetPos +=size;
		
		string	pSrc = euckr.GetString(tmpArray,0,tmpArray.Length);
		return pSrc;
	}

	/// <summary>
	/// Passing -1 for nPos reads at the cursor, but unlike GetArray(int) the cursor is not
	/// advanced.
	/// </summary>
	public string GetArray(int size, int nPos)
	{
		System.Text.Encoding euckr = System.Text.Encoding.GetEncoding(1200);
		byte[] tmpArray = new byte[size];
		
		if (nPos == -1)
			nPos = m_iGetPos;
		
		for (int i=0;i<size;++i)
		{
			tmpArray[i] = m_PacketBuffer.m_Buffer[nPos+i];
		}
		
		string	pSrc = euckr.GetString(tmpArray,0,tmpArray.Length);
		return pSrc;
	}
	
	/// <summary>
	/// Always returns 10240 bytes including unused body space; header fields are copied as stored,
	/// with no byte-order conversion here.
	/// </summary>
	public byte[] GetPacketData()
	{
		byte[] rtnData = new byte[OverlapBuff.MAX_SOCKBUFFER_SIZE];
		
		Buffer.BlockCopy(BitConverter.GetBytes(m_PacketBuffer.m_wMsgSize), 0, rtnData, 0, 2);
		Buffer.BlockCopy(BitConverter.GetBytes(m_PacketBuffer.m_wMsgType), 0, rtnData, 2, 2);
		Buffer.BlockCopy(BitConverter.GetBytes(m_PacketBuffer.m_dwChecksum), 0, rtnData, 4, 4);
		Buffer.BlockCopy(BitConverter.GetBytes(m_PacketBuffer.m_dwRoomID), 0, rtnData, 8, 4);	
		Buffer.BlockCopy(BitConverter.GetBytes(m_PacketBuffer.m_dwUserID), 0, rtnData, 12, 4);	
		Buffer.BlockCopy(BitConverter.GetBytes(m_PacketBuffer.m_dwTransTime), 0, rtnData, 16, 4);		
		Buffer.BlockCopy(m_PacketBuffer.m_Buffer, 0, rtnData, MSG_HEADER_SIZE, OverlapBuff.PACKETBUFFER_SIZE);	
		
		return rtnData;
	}
	
	public byte[] GetPacketBuff()
	{
		return m_PacketBuffer.m_Buffer;
	}
	
	public int GetPacketDataSize()
	{
		// With Pack = 1 this is 20 + 10220 = 10240, the same length GetPacketData returns.
		return Marshal.SizeOf(m_PacketBuffer);
	}
}
