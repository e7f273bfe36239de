/*
 * Holds, for one level, eight needed and eight total experience values.
 */
using UnityEngine;

public class GeneralNeedExpInfo
{
	public int level_;
	public int[] needExps_ = new int[8];
	public int[] totalExps_ = new int[8];
	
	public GeneralNeedExpInfo()
	{
		level_ = 0;
	}
}
