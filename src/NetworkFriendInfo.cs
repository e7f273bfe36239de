/*
 * Holds a networked friend's ids, name, status, general stats and upgrade counters, all zeroed
 * except level_ and class_, which start at 1.
 */
using UnityEngine;

public class NetworkFriendInfo
{
	/// <summary>
	/// Two long ids are kept, friendDbId_ and friendUId_, both zero until assigned.
	/// </summary>
	public long friendDbId_;
	public long friendUId_;
	public string userName_;
	public int status_;
	public int used_;
	public int generalId_;
	public int level_;
	public int buildUp_;
	public int class_;
	public int levelPoint1_;
	public int levelPoint2_;
	public int levelPoint3_;
	public int levelPoint4_;
	public int levelPoint5_;
	public int lastLoginTime_;
	public int sameGeneralUpCnt_;
	public int maxGradeUpExceptionGeneralCnt_;
	/// <summary>
	/// Five entries the constructor never writes, so all start at zero.
	/// </summary>
	public int[] maxGradeCategoryUpCnt_ = new int[5];
	
	public NetworkFriendInfo()
	{
		friendDbId_ = 0;
		friendUId_ = 0;
		
		userName_ = string.Empty;
		
		status_ = 0;
		used_ = 0;
		generalId_ = 0;
		level_ = 1;
		buildUp_ = 0;
		class_ = 1;
		levelPoint1_ = 0;
		levelPoint2_ = 0;
		levelPoint3_ = 0;
		levelPoint4_ = 0;
		levelPoint5_ = 0;
		lastLoginTime_ = 0;
		sameGeneralUpCnt_ = 0;
		maxGradeUpExceptionGeneralCnt_ = 0;
	}
}
