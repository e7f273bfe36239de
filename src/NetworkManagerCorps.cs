using UnityEngine;
using System.Collections.Generic;

using CsProtoBuf.ReturnCode;
using CsProtoBuf.Common;
using CsProtoBuf.ClientMessage;

/// <summary>NetworkManager's requests and replies of one area: Generals, formation and items.</summary>
public partial class NetworkManager
{
	public void SendGeneralDepoly(long generalDbId, long prevGeneralDbId, int teamSlotIndex, int generalIndex)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.GENERAL_DEPOLY);
		buffer.AddLongLong(generalDbId);
		buffer.AddLongLong(prevGeneralDbId);
		buffer.AddDword((uint)teamSlotIndex);
		buffer.AddDword((uint)generalIndex);
		Send(buffer);
	}

	public void SendTeamSelect(int teamIndex)
	{
		SendDwords(MsgType.TEAM_SELECT, teamIndex);
	}

	public void SendCorpsExpansion()
	{
		SendRequest(MsgType.CORPS_EXPANSION);
	}

	public void SendGeneralGrowUp(long generalDbId, long spendDbId1, long spendDbId2, long spendDbId3, long spendDbId4, long spendDbId5)
	{
		SendLongs(MsgType.GENERAL_GROWUP, generalDbId, spendDbId1, spendDbId2, spendDbId3, spendDbId4, spendDbId5);
	}

	public void SendGeneralGradeUp(long generalDbId, long spendGeneralDbId, int useCash)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.GENERAL_GRADEUP);
		buffer.AddLongLong(generalDbId);
		buffer.AddLongLong(spendGeneralDbId);
		buffer.AddDword((uint)useCash);
		Send(buffer);
	}

	public void SendGeneralBuildUp(long generalDbId, int useCash)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.GENERAL_BUILDUP);
		buffer.AddLongLong(generalDbId);
		buffer.AddDword((uint)useCash);
		Send(buffer);
	}

	public void SendChangeClass(long generalDbId, int classIndex, long spendDbId1, long spendDbId2, long spendDbId3, long spendDbId4)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.CHANGE_CLASS);
		buffer.AddLongLong(generalDbId);
		buffer.AddDword((uint)classIndex);
		buffer.AddLongLong(spendDbId1);
		buffer.AddLongLong(spendDbId2);
		buffer.AddLongLong(spendDbId3);
		buffer.AddLongLong(spendDbId4);
		Send(buffer);
	}

	public void SendAbilitySetting(long generalDbId, int levelPoint1, int levelPoint2, int levelPoint3, int levelPoint4, int levelPoint5, int remainPoint)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.ABILITY_SETTING);
		buffer.AddLongLong(generalDbId);
		buffer.AddDword((uint)levelPoint1);
		buffer.AddDword((uint)levelPoint2);
		buffer.AddDword((uint)levelPoint3);
		buffer.AddDword((uint)levelPoint4);
		buffer.AddDword((uint)levelPoint5);
		buffer.AddDword((uint)remainPoint);
		Send(buffer);
	}

	public void SendAbilityReset(long generalDbId)
	{
		SendLongs(MsgType.ABILITY_RESET, generalDbId);
	}

	public void SendGeneralSell(long dbId1, long dbId2, long dbId3, long dbId4, long dbId5, long dbId6, long dbId7, long dbId8, long dbId9, long dbId10)
	{
		SendLongs(MsgType.GENERAL_SELL, dbId1, dbId2, dbId3, dbId4, dbId5, dbId6, dbId7, dbId8, dbId9, dbId10);
	}

	public void SendItemEquip(long generalDbId, long itemDbId)
	{
		SendLongs(MsgType.ITEM_EQUIP, generalDbId, itemDbId);
	}

	public void SendItemBuildUp(long itemDbId, int useCash)
	{
		OverlapBuff buffer = Core.GetBuffer();
		buffer.InitMsg(MsgType.ITEM_BUILDUP);
		buffer.AddLongLong(itemDbId);
		buffer.AddDword((uint)useCash);
		Send(buffer);
	}

	public void SendItemSell(long dbId1, long dbId2, long dbId3, long dbId4, long dbId5, long dbId6, long dbId7, long dbId8, long dbId9, long dbId10)
	{
		SendLongs(MsgType.ITEM_SELL, dbId1, dbId2, dbId3, dbId4, dbId5, dbId6, dbId7, dbId8, dbId9, dbId10);
	}

	public void SendItemSlotClear(long generalDbId, long itemDbId)
	{
		SendLongs(MsgType.ITEM_SLOT_CLEAR, generalDbId, itemDbId);
	}

	/// <summary>Parses a reply of this area into GlobalManager and calls its handler; false when the id is not this area's.</summary>
	bool ProcessCorpsMessage(ushort msgType, OverlapBuff buffer)
	{
		// Unknown ids return before the result byte is read, so another area's parser still gets
		// the whole reply. Every case in the switch must also be listed in CorpsMessages, or that
		// case is never reached.
		if (System.Array.IndexOf(CorpsMessages, msgType) < 0)
			return false;
		GlobalManager global = GlobalManager.Instance;
		byte result = buffer.GetByte();
		bool ok = result == Result.SUCCESS;
		switch (msgType)
		{
			case MsgType.GENERAL_DEPOLY:
				if (ok)
				{
					// The server's team number is 1-based: team 1 fills teamFormations_[0], and a
					// 0 would index -1.
					int team = (int)buffer.GetDWord() - 1;
					global.myAvatarInfo_g.teamFormations_[team] = ToTeamFormation(FormationData.Read(buffer));
				}
				CallHandler("RecvGeneralDepolySuccess", (int)result);
				return true;
			case MsgType.TEAM_SELECT:
				if (ok)
				{
					// This DWORD is read and dropped. A refused TEAM_SELECT calls no handler at
					// all.
					buffer.GetDWord();
					CallHandler("RecvTeamSelectSuccess");
				}
				return true;
			case MsgType.CORPS_EXPANSION:
				// No screen waits for it: the team count shows when the formation opens again.
				SetAvatarInfo(AvatarData.Read(buffer));
				return true;
			case MsgType.GENERAL_GROWUP:
				if (ok)
				{
					global.networkGeneralGrowUpLevel_g = (int)buffer.GetDWord();
					global.networkGeneralGrowUpExp_g = (int)buffer.GetDWord();
					global.networkGeneralGrowUpSuccessType_g = (int)buffer.GetDWord();
					global.networkGeneralGrowUpSameGeneralCnt_g = (int)buffer.GetDWord();
					global.networkGeneralGrowUpMaxGradeExceptionGeneralCnt_g = (int)buffer.GetDWord();
					// The reads follow the wire order exactly. The five counts fill indices 0 to
					// 4.
					for (int i = 0; i < 5; i++)
						global.networkGeneralGrowUpMaxGradeGeneralCnt_g[i] = (int)buffer.GetDWord();
					SetAvatarInfo(AvatarData.Read(buffer));
				}
				CallHandler("RecvGeneralGlowUpSuccess", (int)result);
				return true;
			case MsgType.GENERAL_GRADEUP:
				if (ok)
				{
					global.networkGeneralGradeUpInfo_g.generalId_ = (int)buffer.GetDWord();
					global.networkGeneralGradeUpInfo_g.skillId_ = (int)buffer.GetDWord();
					global.networkGeneralGradeUpInfo_g.generalClass_ = (int)buffer.GetDWord();
					// The list is emptied first, so it holds only this reply's deleted items. The
					// count is a WORD, so 0 to 65535.
					global.networkDelItemDbIdList_g.Clear();
					int count = buffer.GetWord();
					for (int i = 0; i < count; i++)
						global.networkDelItemDbIdList_g.Add(buffer.GetLongLong());
					SetAvatarInfo(AvatarData.Read(buffer));
				}
				CallHandler("RecvGeneralGradeUpSuccess", (int)result);
				return true;
			case MsgType.GENERAL_BUILDUP:
			case MsgType.ITEM_BUILDUP:
			{
				// One branch serves both build-ups. The data method's name is the handler's name
				// plus "Data".
				string recv = msgType == MsgType.GENERAL_BUILDUP ? "RecvGeneralBuildUpSuccess" : "RecvItemBuildUpSuccess";
				if (ok)
				{
					// The outcome byte comes before the avatar data on the wire. The screen gets
					// it before the result call.
					CallHandler(recv + "Data", (int)buffer.GetByte());
					SetAvatarInfo(AvatarData.Read(buffer));
				}
				CallHandler(recv, (int)result);
				return true;
			}
			case MsgType.CHANGE_CLASS:
				if (ok)
				{
					// Declarators run left to right, so the byte is read before the DWORD,
					// matching the wire.
					int success = buffer.GetByte(), classIndex = (int)buffer.GetDWord();
					SetAvatarInfo(AvatarData.Read(buffer));
					// The handlers run after SetAvatarInfo, so the screen sees the new avatar. A
					// refusal calls neither.
					CallHandler("RecvClassChangeSuccess", success);
					CallHandler("RecvClassChangeSuccessClassIndex", classIndex);
				}
				return true;
			case MsgType.ABILITY_SETTING:
				CallHandler("RecvAbilitySettingSuccess", (int)result);
				return true;
			case MsgType.ABILITY_RESET:
				CallHandler("RecvAbilityResetSuccess", (int)result);
				return true;
			case MsgType.GENERAL_SELL:
			case MsgType.ITEM_SELL:
				if (ok)
					SetAvatarInfo(AvatarData.Read(buffer));
				CallHandler(msgType == MsgType.GENERAL_SELL ? "RecvGeneralSellSuccess" : "RecvItemSellSuccess", (int)result);
				return true;
			case MsgType.ITEM_EQUIP:
				// Only success is reported here and for ITEM_SLOT_CLEAR; a refusal reaches no
				// screen.
				if (ok)
					CallHandler("RecvItemEquipSuccess");
				return true;
			case MsgType.ITEM_SLOT_CLEAR:
				if (ok)
				{
					SetAvatarInfo(AvatarData.Read(buffer));
					CallHandler("RecvItemSlotClearSuccess");
				}
				return true;
		}
		return false;
	}

	/// <summary>
	/// This list must name exactly the ids the switch handles.
	/// </summary>
	static readonly ushort[] CorpsMessages = { MsgType.GENERAL_DEPOLY, MsgType.TEAM_SELECT, MsgType.CORPS_EXPANSION, MsgType.GENERAL_GROWUP,
		MsgType.GENERAL_GRADEUP, MsgType.GENERAL_BUILDUP, MsgType.CHANGE_CLASS, MsgType.ABILITY_SETTING, MsgType.ABILITY_RESET,
		MsgType.GENERAL_SELL, MsgType.ITEM_EQUIP, MsgType.ITEM_BUILDUP, MsgType.ITEM_SELL, MsgType.ITEM_SLOT_CLEAR };
}
