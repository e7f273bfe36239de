/*
 * Holds one mail entry: its id, type, reward, message and linked general or item.
 */
using UnityEngine;

public class MailInfo
{
	public long mailId_;
	public int mailType_;
	public int gainType_;
	public int gainValue_;
	public string mailMsg_;
	public long generalDbId_;
	public int generalClass_;
	public long itemDbId_;
	
	public MailInfo()
	{
		mailId_ = 0;
		mailType_ = 0;
		gainType_ = 0;
		gainValue_ = 0;
		mailMsg_ = string.Empty;
		generalDbId_ = 0;
		// generalClass_ starts at 1, while every other numeric field starts at 0.
		generalClass_ = 1;
		itemDbId_ = 0;
	}
}
