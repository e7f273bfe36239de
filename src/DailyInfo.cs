/*
 * Holds two daily counters, dailyNum and todayNum, both starting at zero.
 */
using UnityEngine;

public class DailyInfo
{
	public int dailyNum;
	public int todayNum;
	public DailyInfo()
	{
		dailyNum = 0;
		todayNum = 0;
	}
}
