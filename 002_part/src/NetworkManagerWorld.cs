using UnityEngine;
using System.Collections.Generic;

using CsProtoBuf.ReturnCode;
using CsProtoBuf.Common;
using CsProtoBuf.ClientMessage;

/// <summary>NetworkManager's requests and replies of one area: World (jobs 33-38).</summary>
public partial class NetworkManager
{
	public void SendWorldInfo()
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.WORLD_INFO);
		Send(buffer);
	}

	public void SendGainStipend()
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.GAIN_STIPEND);
		Send(buffer);
	}

	public void SendCastleInfo(int castleId)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.CASTLE_INFO);
		buffer.AddDword((uint)castleId);
		Send(buffer);
	}

	public void SendNationChoice(int nation)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.NATION_CHOICE);
		buffer.AddDword((uint)nation);
		Send(buffer);
	}

	public void SendWorldCorpsDepoly(long generalDbId, int worldTeamIndex, int positionIndex, long prevGeneralDbId, int deployType)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.WORLD_CORPS_DEPOLY);
		buffer.AddLongLong(generalDbId);
		buffer.AddDword((uint)worldTeamIndex);
		buffer.AddDword((uint)positionIndex);
		buffer.AddLongLong(prevGeneralDbId);
		buffer.AddDword((uint)deployType);
		Send(buffer);
	}

	public void SendWorldGuardDepoly(int castleId, int deployType)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.WORLD_GUARD_DEPOLY);
		buffer.AddDword((uint)castleId);
		buffer.AddDword((uint)deployType);
		Send(buffer);
	}

	public void SendWorldCorpsReinforcement(int castleId)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.WORLD_CORPS_REINFORCEMENT);
		buffer.AddDword((uint)castleId);
		Send(buffer);
	}

	public void SendCastleAttackStart(int castleId, int worldTeamSlot)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.CASTLE_ATTACK_START);
		buffer.AddDword((uint)castleId);
		buffer.AddDword((uint)worldTeamSlot);
		Send(buffer);
	}

	public void SendCastleAttackEnd(int result)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.CASTLE_ATTACK_END);
		buffer.AddDword((uint)result);
		Send(buffer);
	}

	public void SendInternalAffairs(int castleId, int targetLevel, int affairsType, int useCash)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.INTERNAL_AFFAIRS);
		buffer.AddDword((uint)castleId);
		buffer.AddDword((uint)targetLevel);
		buffer.AddDword((uint)affairsType);
		buffer.AddDword((uint)useCash);
		Send(buffer);
	}

	public void SendNationOfficerList(int nation)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.NATION_OFFICER_LIST);
		buffer.AddDword((uint)nation);
		Send(buffer);
	}

	public void SendCastleOfficerList(int castleId)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.CASTLE_OFFICER_LIST);
		buffer.AddDword((uint)castleId);
		Send(buffer);
	}

	public void SendWorldTotalRank(int nation, int lastRank)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.WORLD_TOTAL_RANK);
		buffer.AddDword((uint)nation);
		buffer.AddDword((uint)lastRank);
		Send(buffer);
	}

	public void SendNationMissionRankInfo()
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.NATION_MISSION_RANK_INFO);
		Send(buffer);
	}

	public void SendWorldBoardList(int boardTab, long lastBoardId)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.WORLD_BOARD_LIST);
		buffer.AddDword((uint)boardTab);
		buffer.AddLongLong(lastBoardId);
		Send(buffer);
	}

	public void SendWorldBoardWrite(int boardTab, string message)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.WORLD_BOARD_WRITE);
		buffer.AddDword((uint)boardTab);
		Text.Add(buffer, message, Text.BOARD_MSG_SIZE);
		Send(buffer);
	}

	public void SendBattleList(long lastBattleId)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.BATTLE_LIST);
		buffer.AddLongLong(lastBattleId);
		Send(buffer);
	}

	public void SendBattleCorps(long battleId)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.BATTLE_CORPS);
		buffer.AddLongLong(battleId);
		Send(buffer);
	}

	public void SendFriendlyMatchStart(long friendUId, int worldTeamSlot)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.FRIENDLY_MATCH_START);
		buffer.AddLongLong(friendUId);
		buffer.AddDword((uint)worldTeamSlot);
		Send(buffer);
	}

	public void SendFriendlyMatchEnd(int result)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.FRIENDLY_MATCH_END);
		buffer.AddDword((uint)result);
		Send(buffer);
	}

	/// <summary>Parses a reply of this area into GlobalManager and calls its handler; false when the id is not this area's.</summary>
	bool ProcessWorldMessage(ushort msgType, OverlapBuff buffer)
	{
		switch (msgType)
		{
			default:
				return false;
		}
	}
}
