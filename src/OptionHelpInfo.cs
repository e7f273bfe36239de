/*
 * Holds a help entry's name and text, both starting as empty strings.
 */
using UnityEngine;

public class OptionHelpInfo
{
	public string optionHelpName_;
	public string optionHelpText_;
	
	public OptionHelpInfo()
	{
		optionHelpName_ = string.Empty;
		optionHelpText_ = string.Empty;
	}
}
