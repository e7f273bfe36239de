/*
 * Holds one castle's data; the constructor gives nonzero starting values to state index, owning
 * nation and hit points.
 */
using UnityEngine;

public class CastleInfo
{
	public int id_;
	public string name_;
	public int stateIndex_;
	public int castleSize_;
	public bool bCapital_;
	public int ownNation_;
	public int castleHp_;
	public int truceTime_;
	/// <summary>
	/// Fixed sizes of three land types and five neighbour slots, zero-filled since the constructor
	/// skips them.
	/// </summary>
	public int[] landType_ = new int[3];
	public int[] nearCastles_ = new int[5];
	
    public CastleInfo()
	{
		id_ = 0;
		name_ = string.Empty;
		stateIndex_ = 1;
		castleSize_ = 0;
		bCapital_ = false;
		ownNation_ = 10;
		castleHp_ = 1;
		truceTime_ = 0;
	}
}
