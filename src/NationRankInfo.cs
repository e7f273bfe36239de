/*
 * Holds a nation's ranking plus ten reward tiers; the constructor fills every slot so none is
 * null.
 */
using UnityEngine;

public class NationRankInfo
{
	public int nationIndex_;
	public int myRankIndex_;
	public int myRankPoint_;
	public NationRankSubInfo[] rankSubInfos_ = new NationRankSubInfo[10];
	
	public NationRankInfo()
	{
		nationIndex_ = 0;
		myRankIndex_ = 0;
		myRankPoint_ = 0;
		// The bound must match the array size of ten; a smaller one would leave null entries.
		for(int i = 0; i < 10; i ++)
		{
			rankSubInfos_[i] = new NationRankSubInfo();
		}
	}
}

public class NationRankSubInfo
{
	public int rewardType_;
	public int rewardValue_;
	public int rankPoint_;
	
	public NationRankSubInfo()
	{
		rewardType_ = 0;
		rewardValue_ = 0;
		rankPoint_ = 0;
	}
}
