/*
 * Holds login-accumulation event data: counters plus three integer lists that start empty, not
 * null.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoginEventInfo
{
	public int myLoginAccumulate_;
	/// <summary>
	/// Nothing here keeps eventCount_ equal to the list lengths.
	/// </summary>
	public int eventCount_;
	public List<int> loginAccumulate_g = new List<int>();
	public List<int> gainType_g = new List<int>();
	public List<int> attachInfo_g = new List<int>();
	
	public LoginEventInfo()
	{
		myLoginAccumulate_ = 0;
		eventCount_ = 0;
	}
}
