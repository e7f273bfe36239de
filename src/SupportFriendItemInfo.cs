using UnityEngine;

/// <summary>
/// One row of the support (helper) list: the friend or hired general and what picking it gives or
/// costs. Filled from the friend list and handed to SupportFriendListManager.AddFriendListItem.
/// </summary>
public class SupportFriendItemInfo
{
	public long friendDbId_;
	public long friendUId_;
	public long generalDbId_;
	public int generalId_;
	public string userId_;
	public int generalLevel_;
	public int generalClass_;
	public int status_;			// 1 : 수락, 2 : 신청중, 3 : 친구
	public int getFriendPoint_;
	public int lastLoginTime_;	// seconds since the last login
	public int cash_;			// hire price in cash (0 : none)
	public int money_;			// hire price in silver (0 : none)
	
	public SupportFriendItemInfo()
	{
		friendDbId_ = 0;
		friendUId_ = 0;
		generalDbId_ = 0;
		generalId_ = 0;
		userId_ = string.Empty;
		// Level and class start at 1, as in NetworkFriendInfo.
		generalLevel_ = 1;
		generalClass_ = 1;
		status_ = 0;
		getFriendPoint_ = 0;
		lastLoginTime_ = 0;
		cash_ = 0;
		money_ = 0;
	}
}
