/*
 * Holds, for one level, eight money amounts in a fixed array.
 */
using UnityEngine;

public class GrowUpSpendMoneyInfo
{
	public int level_;
	public int[] spendMoneys_ = new int[8];
	
	public GrowUpSpendMoneyInfo()
	{
		level_ = 0;
	}
}
