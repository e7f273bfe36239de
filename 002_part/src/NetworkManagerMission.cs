using UnityEngine;
using System.Collections.Generic;

using CsProtoBuf.ReturnCode;
using CsProtoBuf.Common;
using CsProtoBuf.ClientMessage;

/// <summary>NetworkManager's requests and replies of one area: Missions, battle, result, tutorial and achievements (jobs 25-30).</summary>
public partial class NetworkManager
{
	public void SendQuestStart(uint questId, int difficulty, int currentMastery, int missionType)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.QUEST_START);
		buffer.AddDword(questId);
		buffer.AddDword((uint)difficulty);
		buffer.AddDword((uint)currentMastery);
		buffer.AddDword((uint)missionType);
		Send(buffer);
	}

	public void SendQuestEnd(int result)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.QUEST_END);
		buffer.AddDword((uint)result);
		Send(buffer);
	}

	public void SendQuestRetry()
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.QUEST_RETRY);
		Send(buffer);
	}

	public void SendSecretMissionTime()
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.SECRET_MISSION_TIME);
		Send(buffer);
	}

	public void SendAchievementList(int lastAchievementId)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.ACHIEVEMENT_LIST);
		buffer.AddDword((uint)lastAchievementId);
		Send(buffer);
	}

	public void SendTutorialReward()
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.TUTORIAL_REWARD);
		Send(buffer);
	}

	public void SendFriendUse(long friendDbId, long friendUId)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.FRIEND_USE);
		buffer.AddLongLong(friendDbId);
		buffer.AddLongLong(friendUId);
		Send(buffer);
	}

	public void SendFriendPaid(int friendNpcId)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.FRIEND_PAID);
		buffer.AddDword((uint)friendNpcId);
		Send(buffer);
	}

	/// <summary>Parses a reply of this area into GlobalManager and calls its handler; false when the id is not this area's.</summary>
	bool ProcessMissionMessage(ushort msgType, OverlapBuff buffer)
	{
		switch (msgType)
		{
			default:
				return false;
		}
	}
}
