/*
 * Holds one achievement's id, texts, category, clear flag and reward, with strings starting empty
 * rather than null.
 */
using UnityEngine;

public class AchievementInfo
{
	public int achievementId_;
	public bool bClear_;
	public string name_;
	public string desc_;
	public int category_;
	public int doType_;
	public int rewardType_;
	public int rewardValue_;
	/// <summary>
	/// Always five slots, left at zero because the constructor never writes them.
	/// </summary>
	public int[] doValues_ = new int[5];
	
	public AchievementInfo()
	{
		achievementId_ = 0;
		bClear_ = false;
		name_ = string.Empty;
		desc_ = string.Empty;
		category_ = 0;
		doType_ = 0;
		rewardType_ = 0;
		rewardValue_ = 0;
	}
}
