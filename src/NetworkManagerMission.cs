using UnityEngine;
using System.Collections.Generic;

using CsProtoBuf.ReturnCode;
using CsProtoBuf.Common;
using CsProtoBuf.ClientMessage;

/// <summary>NetworkManager's requests and replies of one area: Missions, battle, result, tutorial and achievements.</summary>
public partial class NetworkManager
{
	public void SendQuestStart(uint questId, int difficulty, int currentMastery, int missionType)
	{
		SendDwords(MsgType.QUEST_START, questId, difficulty, currentMastery, missionType);
	}

	public void SendQuestEnd(int result)
	{
		SendDwords(MsgType.QUEST_END, result);
	}

	public void SendQuestRetry()
	{
		SendRequest(MsgType.QUEST_RETRY);
	}

	public void SendSecretMissionTime()
	{
		SendRequest(MsgType.SECRET_MISSION_TIME);
	}

	public void SendAchievementList(int lastAchievementId)
	{
		SendDwords(MsgType.ACHIEVEMENT_LIST, lastAchievementId);
	}

	public void SendTutorialReward()
	{
		SendRequest(MsgType.TUTORIAL_REWARD);
	}

	public void SendFriendUse(long friendDbId, long friendUId)
	{
		SendLongs(MsgType.FRIEND_USE, friendDbId, friendUId);
	}

	public void SendFriendPaid(int friendNpcId)
	{
		SendDwords(MsgType.FRIEND_PAID, friendNpcId);
	}

	/// <summary>Parses a reply of this area into GlobalManager and calls its handler; false when the id is not this area's.</summary>
	bool ProcessMissionMessage(ushort msgType, OverlapBuff buffer)
	{
		switch (msgType)
		{
			case MsgType.QUEST_START:			RecvQuestStart(buffer);			break;
			case MsgType.QUEST_END:				RecvQuestEnd(buffer);			break;
			case MsgType.QUEST_RETRY:			RecvQuestRetry(buffer);			break;
			case MsgType.SECRET_MISSION_TIME:	RecvSecretMissionTime(buffer);	break;
			case MsgType.ACHIEVEMENT_LIST:		RecvAchievementList(buffer);	break;
			case MsgType.TUTORIAL_REWARD:		RecvTutorialReward(buffer);		break;
			case MsgType.FRIEND_USE:			RecvFriendUse(buffer);			break;
			case MsgType.FRIEND_PAID:			RecvFriendPaid(buffer);			break;
			case CsProtoBuf.ClientNotify.NotifyType.ACHIEVEMENT_FINISH:	RecvAchievementFinish(buffer);	break;
			default:
				return false;
		}
		return true;
	}

	/// <summary>The stamina after the cost and the enemies of every mission level with their drops.</summary>
	void RecvQuestStart(OverlapBuff buffer)
	{
		byte result = buffer.GetByte();
		if (result == Result.SUCCESS)
		{
			GlobalManager global = GlobalManager.Instance;
			global.myAvatarInfo_g.stamina_ = (int)buffer.GetDWord();
			global.networkQuestNpcInfoList_g.Clear();
			int count = buffer.GetWord();
			for (int i = 0; i < count; i++)
			{
				QuestNpcData data = QuestNpcData.Read(buffer);
				QuestNpcResultInfo info = new QuestNpcResultInfo();
				info.npcId_ = data.npcId;
				info.resultType_ = data.resultType;
				info.resultValue_ = data.resultValue;
				global.networkQuestNpcInfoList_g.Add(info);
			}
		}
		else
			Debug.Log("Quest start refused : " + result);
		CallHandler("RecvQuestStartSuccess", (int)result);
	}

	/// <summary>The account after the rewards and the drops, into networkQuestResultInfo_g (ResultUIManager shows the gains).</summary>
	void RecvQuestEnd(OverlapBuff buffer)
	{
		byte result = buffer.GetByte();
		if (result == Result.SUCCESS)
		{
			QuestResultInfo info = GlobalManager.Instance.networkQuestResultInfo_g;
			buffer.GetByte();
			info.money_ = (int)buffer.GetDWord();
			info.exp_ = (int)buffer.GetDWord();
			info.level_ = (int)buffer.GetDWord();
			GlobalManager.Instance.myAvatarInfo_g.stamina_ = (int)buffer.GetDWord();
			info.getGeneralCnt_ = buffer.GetByte();
			for (int i = 0; i < info.getGeneralCnt_; i++)
			{
				GeneralData general = GeneralData.Read(buffer);
				info.getGeneralDbIds_[i] = general.dbId;
				info.getGeneralIds_[i] = general.generalId;
				info.getGeneralClass_[i] = general.unitClass;
				info.getGeneralLevel_[i] = general.level;
				info.getGeneralExp_[i] = general.totalExp;
			}
			info.getItemCnt_ = buffer.GetByte();
			for (int i = 0; i < info.getItemCnt_; i++)
			{
				ItemData item = ItemData.Read(buffer);
				info.getItemDbIds_[i] = item.dbId;
				info.getItemIds_[i] = item.itemId;
			}
		}
		CallHandler("RecvQuestEndSuccess", (int)result);
	}

	/// <summary>The retry's cash; the field starts again (ContinueUIControl sends the retry without a handler).</summary>
	void RecvQuestRetry(OverlapBuff buffer)
	{
		byte result = buffer.GetByte();
		if (result != Result.SUCCESS)
		{
			Debug.Log("Quest retry refused : " + result);
			return;
		}
		GlobalManager.Instance.myAvatarInfo_g.cash_ = (int)buffer.GetDWord();
		if (Field() != null)
			Field().RecvQuestRetrySuccess();
	}

	void RecvSecretMissionTime(OverlapBuff buffer)
	{
		byte result = buffer.GetByte();
		if (result == Result.SUCCESS)
		{
			GlobalManager global = GlobalManager.Instance;
			for (int i = 0; i < GameInfo.MAX_SECRET_MISSION_COUNT; i++)
			{
				global.secretMissionIds_g[i] = (int)buffer.GetDWord();
				global.secretMissionRemainTimes_g[i] = (int)buffer.GetDWord();
			}
		}
		CallHandler("UpdateSecretMission");
	}

	/// <summary>The cleared achievements a page at a time, marked in the achievement table.</summary>
	void RecvAchievementList(OverlapBuff buffer)
	{
		byte result = buffer.GetByte();
		if (result != Result.SUCCESS)
		{
			CallHandler("ShowPopupNetworkError");
			return;
		}
		Dictionary<int, AchievementInfo> table = GlobalManager.Instance.achievementTable_g;
		byte bMore = buffer.GetByte();
		int count = buffer.GetWord();
		int lastId = 0;
		for (int i = 0; i < count; i++)
		{
			lastId = (int)buffer.GetDWord();
			if (table.ContainsKey(lastId))
				table[lastId].bClear_ = true;
		}
		if (bMore == 1)
		{
			SendAchievementList(lastId);
			return;
		}
		CallHandler("RecvAchieveListSuccess");
	}

	/// <summary>
	/// A finished achievement (a notice, on any screen): its reward is in the account, and the field's popup tells it.
	/// The notice follows a quest end whose gains the result screen works out as the quest-end totals less the local
	/// level, exp and silver, so those keep their values and a silver reward is added to both.
	/// </summary>
	void RecvAchievementFinish(OverlapBuff buffer)
	{
		if (buffer.GetByte() != Result.SUCCESS)
			return;
		int id = (int)buffer.GetDWord();
		AvatarInfo avatar = GlobalManager.Instance.myAvatarInfo_g;
		int level = avatar.level_, totalExp = avatar.totalExp_, money = avatar.money_;
		SetAvatarInfo(AvatarData.Read(buffer));
		avatar.level_ = level;
		avatar.totalExp_ = totalExp;
		avatar.money_ = money;
		AchievementInfo info;
		if (GlobalManager.Instance.achievementTable_g.TryGetValue(id, out info))
		{
			info.bClear_ = true;
			if (info.rewardType_ == 2)
			{
				avatar.money_ += info.rewardValue_;
				GlobalManager.Instance.networkQuestResultInfo_g.money_ += info.rewardValue_;
			}
		}
		if (Field() != null)
			Field().RecvAchievementFinishSuccess(id);
	}

	void RecvTutorialReward(OverlapBuff buffer)
	{
		byte result = buffer.GetByte();
		if (result == Result.SUCCESS)
			SetAvatarInfo(AvatarData.Read(buffer));
		if (Field() != null)
			Field().RecvTutorialCompletionSuccess((int)result);
	}

	/// <summary>
	/// The battlefield: the replies that only it receives go to it directly, as other screens set
	/// themselves as the handler meanwhile (the tutorial reward is asked as the game scene starts).
	/// </summary>
	GameFieldManager Field()
	{
		return FindObjectOfType<GameFieldManager>();
	}

	/// <summary>The friend points after the use and the friend leader's items (networkFriendItemId_g).</summary>
	void RecvFriendUse(OverlapBuff buffer)
	{
		byte result = buffer.GetByte();
		if (result != Result.SUCCESS)
		{
			Debug.Log("Friend use refused : " + result);
			return;
		}
		GlobalManager global = GlobalManager.Instance;
		int friendPoint = (int)buffer.GetDWord();
		for (int i = 0; i < 3; i++)
		{
			global.networkFriendItemId_g[i] = (int)buffer.GetDWord();
			global.networkFriendItemBuildUp_g[i] = (int)buffer.GetDWord();
		}
		CallHandler("RecvFriendUseSuccess");
		global.myAvatarInfo_g.friendPoint_ = friendPoint;
	}

	void RecvFriendPaid(OverlapBuff buffer)
	{
		byte result = buffer.GetByte();
		if (result != Result.SUCCESS)
		{
			Debug.Log("Friend paid refused : " + result);
			return;
		}
		GlobalManager.Instance.myAvatarInfo_g.cash_ = (int)buffer.GetDWord();
		GlobalManager.Instance.myAvatarInfo_g.money_ = (int)buffer.GetDWord();
		CallHandler("RecvFriendPaidSuccess");
	}
}
