/*
 * Holds one item's identity, owner link, stats and display data, with level and grade starting at
 * 1.
 */
using UnityEngine;

public class ItemInfo
{
	public int id_;
	/// <summary>
	/// The constructor never sets dbId_, so it keeps the long default of zero.
	/// </summary>
	public long dbId_;
	
	public int itemType_;
	public string name_;
	public int buildUp_;
	public int level_;
	public int grade_;
	public long usedGeneralDbId_;
	public int useGeneralId_;
	public int setId_;
	public int skillId_;
	public int price_;
	public string iconFileName_;

	public int itemEffectId_;
	/// <summary>
	/// Five spec slots, zero-filled until assigned.
	/// </summary>
	public int[] itemSpecs_ = new int[5];
	
	public ItemInfo()
	{
		id_ = 0;
		
		itemType_ = 0;
		name_ = string.Empty;
		buildUp_ = 0;
		level_ = 1;
		grade_ = 1;
		usedGeneralDbId_ = 0;
		useGeneralId_ = 0;
		setId_ = 0;
		skillId_ = 0;
		price_ = 0;
		iconFileName_ = string.Empty;
		
		itemEffectId_ = 0;
	}
}
