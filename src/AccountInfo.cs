/*
 * Holds an account's level, experience, cost and stamina values, all zeroed on construction.
 */
using UnityEngine;

public class AccountInfo
{
	public int level_;
	public int needExp_;
	public int totalExp_;
	public int cost_;
	public int stamina_;
	
	public AccountInfo()
	{
		level_ = 0;
		needExp_ = 0;
		totalExp_ = 0;
		cost_ = 0;
		stamina_ = 0;
	}
}
