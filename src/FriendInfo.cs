/*
 * Holds a friend general's stats, costs and item slots, with level starting at 1.
 */
using UnityEngine;

public class FriendInfo
{
	public int id_;
	public int generalId_;
	public int grade_;
	public int level_;
	public int buildUp_;
	public int troops_;
	public int costMoney_;
	public int costCash_;
	/// <summary>
	/// Both item arrays have three entries and stay zero-filled until assigned elsewhere.
	/// </summary>
	public int[] itemIds_ = new int[3];
	public int[] itemBuildUps_ = new int[3];
	
	public FriendInfo()
	{
		id_ = 0;
		generalId_ = 0;
		grade_ = 0;
		level_ = 1;
		buildUp_ = 0;
		troops_ = 0;
		costMoney_ = 0;
		costCash_ = 0;
	}
}
