/*
 * Holds, for one level, eight experience values in a fixed array.
 */
using UnityEngine;

public class GeneralGiveExpInfo
{
	public int level_;
	public int[] giveExps_ = new int[8];
	
	public GeneralGiveExpInfo()
	{
		level_ = 0;
	}
}
