// Stand-in for the game server, one area: Missions, battle, result, tutorial and achievements (jobs 25-30). Answers in the layouts of CsProtoBufMission.cs.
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
		OverlapBuff AnswerMission(Session session, ushort msgType, OverlapBuff request)
		{
			switch (msgType)
			{
				default:
					return null;
			}
		}
	}
}
