// Stand-in for the game server, one area: Friends and mail (jobs 31-32). Answers in the layouts of CsProtoBufFriendMail.cs.
using System;
using System.Collections.Generic;
using CsProtoBuf.ClientMessage;
using CsProtoBuf.Common;
using CsProtoBuf.ReturnCode;

namespace GameServerStandIn
{
	public partial class GameServer
	{
		/// <summary>The answer to a request of this area; null when the id is not this area's.</summary>
		OverlapBuff AnswerFriendMail(Session session, ushort msgType, OverlapBuff request)
		{
			switch (msgType)
			{
				default:
					return null;
			}
		}
	}
}
