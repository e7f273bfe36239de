/// <summary>
/// Holds one item set's id, name, grade, three component item ids and five added spec values, with
/// both arrays zero-filled on creation.
/// </summary>
public class ItemSetInfo
{
	public int		id_						= 0;
	public string	name_					= string.Empty;
	public int		grade_					= 0;
	public int[]	compositionItemIds_		= new int[3];
	public int[]	addItemSpecs_			= new int[5];
	public ItemSetInfo()
	{
		id_						= 0;
		name_					= string.Empty;
		grade_					= 0;
	}
}
