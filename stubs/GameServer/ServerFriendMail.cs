// Stand-in for the game server, one area: Friends and mail. Answers in the layouts of CsProtoBufFriendMail.cs.
using System;
using System.Collections.Generic;
using System.Linq;
using CsProtoBuf.ClientMessage;
using CsProtoBuf.Common;
using CsProtoBuf.ReturnCode;

namespace GameServerStandIn
{
	/// <summary>One side of a friend link: the same dbId on both accounts, each with its own status.</summary>
	public class FriendLink
	{
		public long dbId, uid;
		public int status;
		/// <summary>1 when this friend's general was lent today (the support list leaves it out).</summary>
		public int used;
	}

	public partial class Account
	{
		public List<FriendLink> friends = new List<FriendLink>();
		public List<MailData> mails = new List<MailData>();
		public DateTime lastLogin = DateTime.Now;
	}

	/// <summary>
	/// The friend rules: a request takes one of the sender's friend slots at once (requests made and
	/// friends fill friendSlotCnt), the receiver's when accepted; a link is removed on both sides.
	/// Mail: each reward is given when read (or by get-all); a mail whose item or general finds no
	/// free slot stays.
	/// </summary>
	public partial class Accounts
	{
		public byte FindFriend(Account a, string nickName, out long uid)
		{
			Account b = FindByNickName(nickName);
			uid = b != null && b != a ? b.avatar.uid : 0;
			return uid != 0 ? Result.SUCCESS : Result.NO_USER;
		}

		public byte AddFriend(Account a, long friendUId)
		{
			lock (lock_)
			{
				Account b = Get(friendUId);
				if (b == null) return Result.NO_USER;
				if (b == a || a.friends.Any(f => f.uid == friendUId)) return Result.FAIL;
				if (SlotsUsed(a) >= a.avatar.friendSlotCnt) return Result.SLOT_FULL;
				long dbId = nextDbId_++;
				a.friends.Add(new FriendLink { dbId = dbId, uid = b.avatar.uid, status = FriendData.STATUS_WAIT });
				b.friends.Add(new FriendLink { dbId = dbId, uid = a.avatar.uid, status = FriendData.STATUS_ACCEPT });
				SendMail(b, MailData.TYPE_FRIEND, MailData.GAIN_NONE, 0, a.avatar.nickName);
				return Result.SUCCESS;
			}
		}

		public byte AcceptFriend(Account a, long friendDbId, long friendUId)
		{
			lock (lock_)
			{
				FriendLink link = Link(a, friendDbId, friendUId, FriendData.STATUS_ACCEPT);
				if (link == null) return Result.FAIL;
				if (SlotsUsed(a) >= a.avatar.friendSlotCnt) return Result.SLOT_FULL;
				foreach (FriendLink side in Sides(a, link)) side.status = FriendData.STATUS_FRIEND;
				return Result.SUCCESS;
			}
		}

		/// <summary>Whether the account and that user are friends (a request either way is not).</summary>
		public static bool IsFriend(Account a, long uid) { return a.friends.Any(f => f.uid == uid && f.status == FriendData.STATUS_FRIEND); }

		/// <summary>Deny (a request received) or delete (a friend, or a request made): the link goes on both sides.</summary>
		public byte RemoveFriend(Account a, long friendDbId, long friendUId, params int[] statuses)
		{
			lock (lock_)
			{
				FriendLink link = statuses.Select(s => Link(a, friendDbId, friendUId, s)).FirstOrDefault(l => l != null);
				if (link == null) return Result.FAIL;
				a.friends.Remove(link);
				Account b = Get(friendUId);
				if (b != null) b.friends.RemoveAll(f => f.dbId == friendDbId);
				return Result.SUCCESS;
			}
		}

		/// <summary>The account's links, from a friendDbId on, as the friend list shows them.</summary>
		public List<FriendData> FriendRows(Account a, long lastFriendDbId)
		{
			lock (lock_)
				return a.friends.Where(f => f.dbId > lastFriendDbId).OrderBy(f => f.dbId).Select(f => FriendRow(f, Get(f.uid))).ToList();
		}

		/// <summary>The support list: the friends, then the users nearest in level the account has no link with.</summary>
		public List<FriendData> RecommendRows(Account a)
		{
			lock (lock_)
			{
				List<FriendData> rows = a.friends.Where(f => f.status == FriendData.STATUS_FRIEND).Select(f => FriendRow(f, Get(f.uid))).ToList();
				IEnumerable<Account> others = byUid_.Values
					.Where(b => b != a && !a.friends.Any(f => f.uid == b.avatar.uid))
					.OrderBy(b => Math.Abs(b.avatar.level - a.avatar.level)).ThenBy(b => b.avatar.uid)
					.Take(FriendData.RECOMMEND_COUNT);
				foreach (Account b in others)
					rows.Add(FriendRow(new FriendLink { uid = b.avatar.uid, status = FriendData.STATUS_NONE }, b));
				return rows;
			}
		}

		int SlotsUsed(Account a)
		{
			return a.friends.Count(f => f.status != FriendData.STATUS_ACCEPT);
		}

		FriendLink Link(Account a, long friendDbId, long friendUId, int status)
		{
			return a.friends.FirstOrDefault(f => f.dbId == friendDbId && f.uid == friendUId && f.status == status);
		}

		IEnumerable<FriendLink> Sides(Account a, FriendLink link)
		{
			Account b = Get(link.uid);
			return b == null ? new[] { link } : b.friends.Where(f => f.dbId == link.dbId).Append(link).ToList();
		}

		/// <summary>A link with the other's leader general: the first of its selected team, else its first general.</summary>
		static FriendData FriendRow(FriendLink link, Account b)
		{
			FriendData row = new FriendData { friendDbId = link.dbId, friendUId = link.uid, status = link.status, used = link.used };
			if (b == null) return row;
			row.userName = b.avatar.nickName;
			row.lastLoginTime = (int)(DateTime.Now - b.lastLogin).TotalSeconds;
			FormationData team = b.teams[Math.Clamp(b.avatar.selectedTeamSlotIndex, 0, b.teams.Length - 1)];
			GeneralData g = b.generals.FirstOrDefault(x => x.dbId == team.generalDbIds[0]) ?? b.generals.FirstOrDefault();
			if (g == null) return row;
			row.generalId = g.generalId;
			row.level = g.level;
			row.buildUp = g.generalUpCnt;
			row.unitClass = g.unitClass;
			row.levelPoint = g.levelPoint;
			row.sameGeneralUpCnt = g.sameGeneralUpCnt;
			row.maxGradeUpExceptionGeneralCnt = g.maxGradeUpExceptionGeneralCnt;
			row.maxGradeCategoryUpCnt = g.maxGradeCategoryUpCnt;
			return row;
		}

		/// <summary>Puts a mail in the account's mailbox, new info until the mailbox is shown (for any area that sends one).</summary>
		public MailData SendMail(Account a, int mailType, int gainType, int gainValue, string msg)
		{
			lock (lock_)
			{
				MailData mail = new MailData { mailId = nextDbId_++, mailType = mailType, gainType = gainType, gainValue = gainValue, msg = msg ?? string.Empty };
				a.mails.Add(mail);
				a.newInfoCount++;
				return mail;
			}
		}

		/// <summary>The mailbox from a mailId on; its first page shows the new mail, which is then no longer new.</summary>
		public List<MailData> MailRows(Account a, long lastMailId)
		{
			lock (lock_)
			{
				if (lastMailId == 0) a.newInfoCount = 0;
				return a.mails.Where(m => m.mailId > lastMailId).OrderBy(m => m.mailId).ToList();
			}
		}

		/// <summary>Reads one mail: its reward to the account (general or item: the one made); the mail is gone.</summary>
		public byte GetMail(Account a, long mailId, out GeneralData general, out ItemData item)
		{
			general = null;
			item = null;
			lock (lock_)
			{
				MailData mail = a.mails.FirstOrDefault(m => m.mailId == mailId);
				if (mail == null) return Result.FAIL;
				return Receive(a, mail, new MailGainData(), out general, out item);
			}
		}

		/// <summary>Reads every mail it can; what they gave adds up in the returned gains.</summary>
		public MailGainData GetAllMail(Account a)
		{
			MailGainData gain = new MailGainData();
			lock (lock_)
				foreach (MailData mail in a.mails.ToList())
					Receive(a, mail, gain, out _, out _);
			return gain;
		}

		byte Receive(Account a, MailData mail, MailGainData gain, out GeneralData general, out ItemData item)
		{
			general = null;
			item = null;
			AvatarData v = a.avatar;
			int n = mail.gainValue;
			switch (mail.gainType)
			{
				case MailData.GAIN_CASH: v.cash += n; gain.cash += n; break;
				case MailData.GAIN_MONEY: v.money += n; gain.money += n; break;
				case MailData.GAIN_FRIEND_POINT: v.friendPoint += n; gain.friendPoint += n; break;
				case MailData.GAIN_DRAW: v.generalBoost += n; gain.draw += n; break;
				case MailData.GAIN_HIGH_DRAW: v.highGeneralBoost += n; gain.highDrawCnt += n; break;
				case MailData.GAIN_STAMINA: v.freeRation += n; gain.freeStaminaCnt += n; break;
				case MailData.GAIN_EXP: v.totalExp += n; break;
				case MailData.GAIN_PREMIUM_ITEM: v.itemCintamaniCnt += n; gain.itemCintamaniCnt += n; break;
				case MailData.GAIN_ITEM:
					if (!tables_.Items.Any(i => i.id == n)) return Result.FAIL;
					if (a.items.Count >= v.itemSlotCnt) return Result.SLOT_FULL;
					item = AddItem(a, n);
					gain.itemCnt++;
					break;
				case MailData.GAIN_GENERAL:
					if (tables_.General(n) == null) return Result.FAIL;
					if (a.generals.Count >= v.generalSlotCnt) return Result.SLOT_FULL;
					general = AddGeneral(a, n);
					gain.generalCnt++;
					break;
			}
			a.mails.Remove(mail);
			return Result.SUCCESS;
		}
	}

	public partial class GameServer
	{
		/// <summary>The answer to a request of this area; null when the id is not this area's.</summary>
		OverlapBuff AnswerFriendMail(Session session, ushort msgType, OverlapBuff request)
		{
			Action<Account, OverlapBuff, OverlapBuff> answer = msgType switch
			{
				MsgType.FRIEND_LIST => FriendList,
				MsgType.FIND_FRIEND => FindFriend,
				MsgType.ADD_FRIEND => (a, req, reply) => reply.AddByte(accounts_.AddFriend(a, req.GetLongLong())),
				MsgType.FRIEND_ACCEPT => (a, req, reply) => reply.AddByte(accounts_.AcceptFriend(a, req.GetLongLong(), req.GetLongLong())),
				MsgType.FRIEND_DENY => (a, req, reply) => reply.AddByte(accounts_.RemoveFriend(a, req.GetLongLong(), req.GetLongLong(), FriendData.STATUS_ACCEPT)),
				MsgType.FRIEND_DEL => (a, req, reply) => reply.AddByte(accounts_.RemoveFriend(a, req.GetLongLong(), req.GetLongLong(), FriendData.STATUS_WAIT, FriendData.STATUS_FRIEND)),
				MsgType.FRIEND_RECOMMEND_LIST => FriendRecommendList,
				MsgType.MAIL_LIST => MailList,
				MsgType.MAIL_GET => MailGet,
				MsgType.MAIL_ALL_GET => MailAllGet,
				_ => null,
			};
			if (answer == null)
				return null;

			OverlapBuff reply = Reply(msgType);
			if (session.account == null)
				reply.AddByte(Result.NOT_LOGIN);
			else
				answer(session.account, request, reply);
			return Done(reply);
		}

		void FriendList(Account a, OverlapBuff request, OverlapBuff reply)
		{
			List<FriendData> page;
			bool more;
			Page(accounts_.FriendRows(a, request.GetLongLong()), out page, out more);
			reply.AddByte(Result.SUCCESS);
			reply.AddByte((byte)(more ? 1 : 0));
			WriteFriends(reply, page);
		}

		void FriendRecommendList(Account a, OverlapBuff request, OverlapBuff reply)
		{
			reply.AddByte(Result.SUCCESS);
			WriteFriends(reply, accounts_.RecommendRows(a));
		}

		static void WriteFriends(OverlapBuff reply, List<FriendData> rows)
		{
			reply.AddWord((ushort)rows.Count);
			foreach (FriendData row in rows) row.Write(reply);
		}

		void FindFriend(Account a, OverlapBuff request, OverlapBuff reply)
		{
			long uid;
			reply.AddByte(accounts_.FindFriend(a, Text.Get(request, Text.NICKNAME_SIZE), out uid));
			reply.AddLongLong(uid);
		}

		void MailList(Account a, OverlapBuff request, OverlapBuff reply)
		{
			List<MailData> page;
			bool more;
			Page(accounts_.MailRows(a, request.GetLongLong()), out page, out more);
			reply.AddByte(Result.SUCCESS);
			reply.AddByte((byte)(more ? 1 : 0));
			reply.AddWord((ushort)page.Count);
			foreach (MailData mail in page) mail.Write(reply);
		}

		void MailGet(Account a, OverlapBuff request, OverlapBuff reply)
		{
			GeneralData general;
			ItemData item;
			byte result = accounts_.GetMail(a, request.GetLongLong(), out general, out item);
			reply.AddByte(result);
			if (result != Result.SUCCESS) return;
			reply.AddLongLong(general != null ? general.dbId : 0);
			reply.AddDword((uint)(general != null ? general.unitClass : 0));
			reply.AddLongLong(item != null ? item.dbId : 0);
			lock (a) a.avatar.Write(reply);
		}

		void MailAllGet(Account a, OverlapBuff request, OverlapBuff reply)
		{
			MailGainData gain = accounts_.GetAllMail(a);
			reply.AddByte(Result.SUCCESS);
			gain.Write(reply);
			lock (a) a.avatar.Write(reply);
		}
	}
}
