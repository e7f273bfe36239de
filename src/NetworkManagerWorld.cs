using UnityEngine;
using System.Collections.Generic;

using CsProtoBuf.ReturnCode;
using CsProtoBuf.Common;
using CsProtoBuf.ClientMessage;

/// <summary>NetworkManager's requests and replies of one area: World.</summary>
public partial class NetworkManager
{
	/// <summary>
	/// Set by a CASTLE_ATTACK_END that changed a castle's owner. The next successful WORLD_INFO
	/// uses it and clears it.
	/// </summary>
	bool castleStatePending_;

	public void SendWorldInfo()
	{
		SendRequest(MsgType.WORLD_INFO);
	}

	public void SendGainStipend()
	{
		SendRequest(MsgType.GAIN_STIPEND);
	}

	public void SendCastleInfo(int castleId)
	{
		SendDwords(MsgType.CASTLE_INFO, castleId);
	}

	public void SendNationChoice(int nation)
	{
		SendDwords(MsgType.NATION_CHOICE, nation);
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
		SendDwords(MsgType.WORLD_GUARD_DEPOLY, castleId, deployType);
	}

	public void SendWorldCorpsReinforcement(int castleId)
	{
		SendDwords(MsgType.WORLD_CORPS_REINFORCEMENT, castleId);
	}

	public void SendCastleAttackStart(int castleId, int worldTeamSlot)
	{
		SendDwords(MsgType.CASTLE_ATTACK_START, castleId, worldTeamSlot);
	}

	public void SendCastleAttackEnd(int result)
	{
		SendDwords(MsgType.CASTLE_ATTACK_END, result);
	}

	public void SendInternalAffairs(int castleId, int targetLevel, int affairsType, int useCash)
	{
		SendDwords(MsgType.INTERNAL_AFFAIRS, castleId, targetLevel, affairsType, useCash);
	}

	public void SendNationOfficerList(int nation)
	{
		SendDwords(MsgType.NATION_OFFICER_LIST, nation);
	}

	public void SendCastleOfficerList(int castleId)
	{
		SendDwords(MsgType.CASTLE_OFFICER_LIST, castleId);
	}

	public void SendWorldTotalRank(int nation, int lastRank)
	{
		SendDwords(MsgType.WORLD_TOTAL_RANK, nation, lastRank);
	}

	public void SendNationMissionRankInfo()
	{
		SendRequest(MsgType.NATION_MISSION_RANK_INFO);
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
		SendLongs(MsgType.BATTLE_LIST, lastBattleId);
	}

	public void SendBattleCorps(long battleId)
	{
		SendLongs(MsgType.BATTLE_CORPS, battleId);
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
		SendDwords(MsgType.FRIENDLY_MATCH_END, result);
	}

	/// <summary>Parses a reply of this area into GlobalManager and calls its handler; false when the id is not this area's.</summary>
	bool ProcessWorldMessage(ushort msgType, OverlapBuff buffer)
	{
		string handler;
		switch (msgType)
		{
			case MsgType.WORLD_INFO:				handler = "RecvWorldInfoSuccess";				break;
			case MsgType.GAIN_STIPEND:				handler = "RecvGainStipendSuccess";				break;
			case MsgType.CASTLE_INFO:				handler = "RecvCastleInfoSuccess";				break;
			case MsgType.NATION_CHOICE:				handler = "RecvNationChoiceSuccess";			break;
			case MsgType.WORLD_CORPS_DEPOLY:		handler = "RecvWorldCorpsDepolySuccess";		break;
			case MsgType.WORLD_GUARD_DEPOLY:		handler = "RecvWorldGuardDepolySuccess";		break;
			case MsgType.WORLD_CORPS_REINFORCEMENT:	handler = "RecvWorldCorpsReinforcementSuccess";	break;
			case MsgType.CASTLE_ATTACK_START:		handler = "RecvCastleAttackStartSuccess";		break;
			case MsgType.CASTLE_ATTACK_END:			handler = "RecvCastleAttackEndSuccess";			break;
			case MsgType.INTERNAL_AFFAIRS:			handler = "RecvInternalAffairsSuccess";			break;
			case MsgType.NATION_OFFICER_LIST:		handler = "RecvNationRankListSuccess";			break;
			case MsgType.CASTLE_OFFICER_LIST:		handler = "RecvCastleRankListSuccess";			break;
			case MsgType.WORLD_TOTAL_RANK:			handler = "RecvTotalRankListSuccess";			break;
			case MsgType.NATION_MISSION_RANK_INFO:	handler = "RecvNationMissionRankInfoSuccess";	break;
			case MsgType.WORLD_BOARD_LIST:			handler = "RecvBoardListSuccess";				break;
			case MsgType.WORLD_BOARD_WRITE:			handler = "RecvBoardRecordSuccess";				break;
			case MsgType.BATTLE_LIST:				handler = "RecvBattleListSuccess";				break;
			case MsgType.BATTLE_CORPS:				handler = "RecvBattleCorpsSuccess";				break;
			case MsgType.FRIENDLY_MATCH_START:		handler = "RecvFriendlyMatchStartSuccess";		break;
			case MsgType.FRIENDLY_MATCH_END:		handler = "RecvFriendlyMatchEndSuccess";		break;
			// This notice is handled here, not through CallHandler. Its method goes to
			// myInfoHandler_ whatever the result.
			case CsProtoBuf.ClientNotify.NotifyType.RANK_APPOINT:
				if (buffer.GetByte() == Result.SUCCESS)
					SetAvatarInfo(AvatarData.Read(buffer));
				if (myInfoHandler_ != null)
					myInfoHandler_.SendMessage("RecvRankAppointSuccess", SendMessageOptions.DontRequireReceiver);
				return true;
			default:
				return false;
		}

		// The result is read only for ids matched above. A default id leaves the buffer untouched.
		byte result = buffer.GetByte();
		if (result == Result.SUCCESS)
			ReadWorldReply(msgType, buffer);
		else
			Debug.Log("World reply 0x" + msgType.ToString("X4") + " refused : " + result);

		// The world map and the total rank list are drawn only from a successful reply, and their
		// methods take no result.
		if (msgType == MsgType.WORLD_INFO || msgType == MsgType.WORLD_TOTAL_RANK)
		{
			// A refused world info or total rank calls no handler. Every other message gets its
			// handler with the result.
			if (result == Result.SUCCESS)
				CallHandler(handler);
		}
		else
			CallHandler(handler, (int)result);
		return true;
	}

	void ReadWorldReply(ushort msgType, OverlapBuff buffer)
	{
		GlobalManager global = GlobalManager.Instance;
		switch (msgType)
		{
			case MsgType.WORLD_INFO:
			{
				global.worldCastleSimpleList_g.Clear();
				// The count is a byte, so at most 255 castles. The list is emptied first and holds
				// only this reply.
				int count = buffer.GetByte();
				for (int i = 0; i < count; i++)
				{
					CastleSimpleData data = CastleSimpleData.Read(buffer);
					CastleSimpleInfo info = new CastleSimpleInfo();
					info.castleId_ = data.castleId;
					info.ownNation_ = data.ownNation;
					info.truceTime_ = data.truceTime;
					global.worldCastleSimpleList_g.Add(info);
				}
				// This runs after the castle list is refilled, so the notice draws on the new
				// owners. The flag is cleared even with no world handler, so one attack end gives
				// at most one notice.
				if (castleStatePending_ && worldHandler_ != null)
					worldHandler_.SendMessage("RecvCastleStateSuccess", 3, SendMessageOptions.DontRequireReceiver);
				castleStatePending_ = false;
				break;
			}
			case MsgType.GAIN_STIPEND:
				global.networkGainMoney_g = (int)buffer.GetDWord();
				SetAvatarInfo(AvatarData.Read(buffer));
				break;
			case MsgType.CASTLE_INFO:
			{
				CastleDetailData data = CastleDetailData.Read(buffer);
				// The shared detail object is overwritten in place.
				CastleDetailInfo info = global.worldCastleDetailInfo_g;
				info.castleId_ = data.castle.castleId;
				info.ownNation_ = data.castle.ownNation;
				info.truceTime_ = data.castle.truceTime;
				info.battleNation_ = data.battleNation;
				info.guardCnt_ = data.guardCnt;
				info.guardBackupCnt_ = data.guardBackupCnt;
				for (int i = 0; i < 5; i++)
					info.affairLevel_[i] = data.affairLevel[i];
				break;
			}
			case MsgType.NATION_CHOICE:
			case MsgType.WORLD_GUARD_DEPOLY:
			case MsgType.WORLD_BOARD_WRITE:
				SetAvatarInfo(AvatarData.Read(buffer));
				break;
			case MsgType.WORLD_CORPS_REINFORCEMENT:
			{
				WorldCorpsReinforcementInfo info = global.worldCorpsReinforcementInfo_g;
				info.uid_ = buffer.GetLongLong();
				info.userName_ = Text.Get(buffer, Text.NICKNAME_SIZE);
				info.rankPoint_ = (int)buffer.GetDWord();
				SetAvatarInfo(AvatarData.Read(buffer));
				break;
			}
			case MsgType.CASTLE_ATTACK_START:
				SetAvatarInfo(AvatarData.Read(buffer));
				SetEnemyCorps(EnemyCorpsData.Read(buffer));
				break;
			case MsgType.BATTLE_CORPS:
			case MsgType.FRIENDLY_MATCH_START:
				SetEnemyCorps(EnemyCorpsData.Read(buffer));
				break;
			case MsgType.CASTLE_ATTACK_END:
			{
				// The castle id is a WORD and the owner a byte, in this order on the wire.
				int castleId = buffer.GetWord();
				int ownNation = buffer.GetByte();
				global.myAvatarInfo_g.worldGainRankPoint_ = (int)buffer.GetDWord();
				// The result screen adds a win's premium item to the local count itself.
				int premiumItems = global.myAvatarInfo_g.itemCintamaniCnt_;
				SetAvatarInfo(AvatarData.Read(buffer));
				global.myAvatarInfo_g.itemCintamaniCnt_ = premiumItems;
				// A castle that changed hands is shown as the server's castle state notice shows it, once the result (which
				// names the castle's owner in the battle) is closed and the world map has the world's info again.
				castleStatePending_ = global.castleTable_g.ContainsKey(castleId) && global.castleTable_g[castleId].ownNation_ != ownNation;
				global.worldCastleStateId_g = castleId;
				global.worldCastleStateNation_g = ownNation;
				break;
			}
			case MsgType.INTERNAL_AFFAIRS:
			{
				WorldInternalAffairsInfo info = global.worldInternalAffairsInfo_g;
				for (int i = 0; i < 5; i++)
					info.internalAffairs_[i] = buffer.GetByte();
				info.delItemDbId1_ = buffer.GetLongLong();
				info.delItemDbId2_ = buffer.GetLongLong();
				SetAvatarInfo(AvatarData.Read(buffer));
				break;
			}
			case MsgType.NATION_OFFICER_LIST:
				ReadRankList(buffer, global.worldNationRankList_g, true);
				break;
			case MsgType.CASTLE_OFFICER_LIST:
				ReadRankList(buffer, global.worldCastleRankList_g, true);
				break;
			case MsgType.WORLD_TOTAL_RANK:
				global.myAvatarInfo_g.worldRankPosition_ = (int)buffer.GetDWord();
				// The rows are appended to worldNationRankList_g, the list a nation officer list
				// replaces. A rank page adds to whatever it holds.
				ReadRankList(buffer, global.worldNationRankList_g, false);
				break;
			case MsgType.NATION_MISSION_RANK_INFO:
				global.nationRankList_g.Clear();
				// Exactly GlobalScript.NATION entries come in nation order. Each has as many
				// sub-entries as a new NationRankInfo holds in rankSubInfos_.
				for (int nation = 0; nation < GlobalScript.NATION; nation++)
				{
					NationRankInfo info = new NationRankInfo();
					info.nationIndex_ = nation;
					info.myRankIndex_ = buffer.GetByte();
					info.myRankPoint_ = (int)buffer.GetDWord();
					foreach (NationRankSubInfo sub in info.rankSubInfos_)
					{
						sub.rewardType_ = buffer.GetByte();
						sub.rewardValue_ = (int)buffer.GetDWord();
						sub.rankPoint_ = (int)buffer.GetDWord();
					}
					global.nationRankList_g.Add(info);
				}
				break;
			case MsgType.WORLD_BOARD_LIST:
			{
				global.totalWorldBoardCnt_g = (int)buffer.GetDWord();
				// The count is a byte, and rows are appended; nothing here empties
				// worldBoardList_g.
				global.currentPageWorldBoardCnt_g = buffer.GetByte();
				for (int i = 0; i < global.currentPageWorldBoardCnt_g; i++)
				{
					BoardEntryData data = BoardEntryData.Read(buffer);
					BoardListInfo info = new BoardListInfo();
					info.boardId_ = data.boardId;
					info.nation_ = data.nation;
					info.worldRankId_ = data.worldRankId;
					info.userName_ = data.userName;
					info.recordTime_ = data.recordTime;
					info.msg_ = data.msg;
					global.worldBoardList_g.Add(info);
				}
				break;
			}
			case MsgType.BATTLE_LIST:
			{
				int count = buffer.GetByte();
				// prevBattleId_g keeps the id from before this page. lastBattleId_g moves to the
				// page's last row and stays put when the page is empty.
				global.prevBattleId_g = global.lastBattleId_g;
				for (int i = 0; i < count; i++)
				{
					BattleRecordData data = BattleRecordData.Read(buffer);
					WorldBattleRecordInfo info = new WorldBattleRecordInfo();
					info.battleId_ = data.battleId;
					info.result_ = data.result;
					info.nation_ = data.nation;
					info.userName_ = data.userName;
					info.rankPoint_ = data.rankPoint;
					global.worldBattleRecordList_g.Add(info);
					global.lastBattleId_g = data.battleId;
				}
				break;
			}
		}
	}

	/// <summary>A rank or officer list; an officer list replaces the rows, a rank page adds to them.</summary>
	void ReadRankList(OverlapBuff buffer, List<WorldRankListInfo> list, bool bReplace)
	{
		// An officer list replaces the rows; a rank page passes false and appends.
		if (bReplace)
			list.Clear();
		int count = buffer.GetByte();
		for (int i = 0; i < count; i++)
		{
			RankEntryData data = RankEntryData.Read(buffer);
			WorldRankListInfo info = new WorldRankListInfo();
			info.rankUid_ = data.uid;
			info.rankPosition_ = data.rankPosition;
			info.rankId_ = data.rankId;
			info.name_ = data.name;
			info.level_ = data.level;
			info.rankPoint_ = data.rankPoint;
			list.Add(info);
		}
	}

	/// <summary>The other side of a battle: its player, its castle's affairs and its units, five a level.</summary>
	void SetEnemyCorps(EnemyCorpsData data)
	{
		GlobalManager global = GlobalManager.Instance;
		WorldNetworkEnemyUserInfo user = global.worldEnemyUserInfo_g;
		user.userName_ = data.userName;
		user.rankId_ = data.rankId;
		user.accountLevel_ = data.accountLevel;
		for (int i = 0; i < 5; i++)
		{
			user.affairsLevel_[i] = data.affairsLevel[i];
			// The enemy's affair levels go both to its user info and to the enemy affairs info.
			global.worldEnemyInternalAffairsInfo_g.internalAffairs_[i] = data.affairsLevel[i];
		}

		// Units are replaced, not appended. The list holds only this battle's enemy.
		global.worldNetworkUnitList_g.Clear();
		foreach (WorldUnitData u in data.units)
		{
			WorldNetworkUnitInfo info = new WorldNetworkUnitInfo();
			info.generalId_ = u.generalId;
			info.level_ = u.level;
			info.class_ = u.unitClass;
			info.buildUp_ = u.buildUp;
			info.aiType_ = u.aiType;
			info.sameGeneralUpCnt_ = u.sameGeneralUpCnt;
			info.maxGradeUpExceptionGeneralCnt_ = u.maxGradeUpExceptionGeneralCnt;
			// Array.Copy throws when a source array is shorter than the count copied. These arrays
			// need 5, 3, 3 and 5 entries.
			System.Array.Copy(u.levelPoint, info.levelPoint_, 5);
			System.Array.Copy(u.itemId, info.itemId_, 3);
			System.Array.Copy(u.itemBuildUp, info.itemBuildUp_, 3);
			System.Array.Copy(u.maxGradeCategoryUpCnt, info.maxGradeCategoryUpCnt_, 5);
			global.worldNetworkUnitList_g.Add(info);
		}
	}
}
