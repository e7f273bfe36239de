/*
 * Keeps a tutorial step counter, sets a flag when the tutorial starts, and forwards start, reward
 * and step displays to a tutorial UI control.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour
{
	public GameFieldUIManager fieldUIManager_;
	public TutorialUIControl tutorialUIControl_;
	public int currentStep_;
	public bool dontControl_;
	
	void Awake()
	{
		currentStep_ = 0;
		dontControl_ = false;
	}

	void Start ()
	{
	}
	
	public void StartTutorial()
	{
		dontControl_ = true;
		
		tutorialUIControl_.ShowStartUI();
	}
	
	public void ShowRewardUI()
	{
		tutorialUIControl_.ShowRewardUI();
	}
	
	public void NextStep()
	{
		// Incrementing before showing means the first call displays step 1.
		currentStep_++;
		tutorialUIControl_.ShowTutorial(currentStep_);
	}
}
