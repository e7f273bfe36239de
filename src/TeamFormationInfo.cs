/// <summary>
/// Holds five-entry arrays of general, weapon, armor and vehicle db ids plus AI types, all starting
/// at 0; the constructor adds nothing.
/// </summary>
public class TeamFormationInfo
{
	public long[]	generalDbIds_				= new long[5];
	public long[]	weaponDbIds_				= new long[5];
	public long[]	armorDbIds_					= new long[5];
	public long[]	vehicleDbIds_				= new long[5];
	public int[]	aiTypes_					= new int[5];

	public TeamFormationInfo()
	{		
	}

}
