/*
 * Tracks a row of twelve MP gauge bars. enableGageCnt_ counts full bars, and the bar at that index
 * is the one charging. Every change ends with fieldUIManager_.OnUpdateMpGageBar. OnMpGageReady
 * advances the count by one, FillMpGage fills bars at once, and UseMpCnt empties bars from the
 * top.
 */
using UnityEngine;

public class TotalMpControl : MonoBehaviour {
	/// <summary>
	/// mpGageUIControl_ needs at least Max_Gage entries; ResetMpGage also assigns each bar its
	/// index.
	/// </summary>
	public const int Max_Gage = 12;
	
	public GameFieldUIManager fieldUIManager_;
	
	public MPGageUIControl[] mpGageUIControl_;
	public int enableGageCnt_;
	
	void Start() {
		enableGageCnt_ = 0;	
	}
	
	public void ResetMpGage() {
		Debug.Log("ResetMpGage");
		enableGageCnt_ = 0;
		
		for(int i=0; i<Max_Gage; ++i) {
			mpGageUIControl_[i].ResetMpGageBar();
			mpGageUIControl_[i].index_ = i;
		}
	}
	
	public void StartMpGage() {
		Debug.Log("StartMpGage");
		mpGageUIControl_[0].StartMpGageBar();
	}
	
	public void UseMpCnt(int useCnt) { // 제거되는 게이지 갯수
		
		Debug.Log("useCnt : " + useCnt);
		
		if(enableGageCnt_ < useCnt) {
			return;
		}
		
		float currentGageValue = 0.0f;
		float moveSpeed = 0.0f;
		
		// Only a bar that is charging, meaning the count is below 12, has its progress and speed
		// saved. That progress moves down to the new top. Example: count 5 with bar 5 half full
		// and useCnt 2 resets bars 4 and 3, sets the count to 3 and gives bar 3 the half value.
		if(enableGageCnt_ < Max_Gage) {
			currentGageValue = mpGageUIControl_[enableGageCnt_].GetGageValue();
			moveSpeed = mpGageUIControl_[enableGageCnt_].GetGageMoveTime();
			mpGageUIControl_[enableGageCnt_].ResetMpGageBar();
		}
		
		while(true) {
			mpGageUIControl_[enableGageCnt_-1].ResetMpGageBar();
			enableGageCnt_--;
			
			useCnt--;
			if(useCnt <= 0) {
				break;	
			}
		}
		mpGageUIControl_[enableGageCnt_].SetGageValue(currentGageValue);
		mpGageUIControl_[enableGageCnt_].SetGageMoveTime(moveSpeed);
		
		fieldUIManager_.OnUpdateMpGageBar(enableGageCnt_);
	}
	
	public void FillMpGage(int fillCnt) {
		if(enableGageCnt_ >= Max_Gage) {
			return;	
		}
		
		// At least one bar is filled even when fillCnt is 0 or below, because the count is checked
		// after filling.
		while(true) {
			
			mpGageUIControl_[enableGageCnt_].FillMpGageBar();
			enableGageCnt_++;
			
			fillCnt--;
			if(fillCnt <= 0) {
				break;	
			}
			
			if(enableGageCnt_ == Max_Gage) {
				break;	
			}
		}
		
		if(enableGageCnt_ < Max_Gage) {
			mpGageUIControl_[enableGageCnt_].StartMpGageBar();
		}
		
		fieldUIManager_.OnUpdateMpGageBar(enableGageCnt_);
	}
	
	public void OnMpGageReady() {
		enableGageCnt_++;
		
		if(enableGageCnt_ < Max_Gage) {
			mpGageUIControl_[enableGageCnt_].StartMpGageBar();
		}
		
		// Keeps the count at 12 if OnMpGageReady runs with every bar already full.
		if(enableGageCnt_ > Max_Gage)  {
			enableGageCnt_ = TotalMpControl.Max_Gage;
		}
		
		fieldUIManager_.OnUpdateMpGageBar(enableGageCnt_);
	}
}
