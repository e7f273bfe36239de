/*
 * Runs three independent message queues: center, enemy and player. They are bound by index 0, 1
 * and 2 to battleMessageText_ and messageSlotBox_. A message added while its slot is idle is shown
 * at once; otherwise it waits in the queue. Showing plays tween group 0. Each OnEnd…In method
 * schedules group 1 to play 1.5 s later, and each OnEnd…Out method shows the next queued message
 * or marks the slot idle. The playing flags keep a second chain from starting on a busy slot.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleMessageControl : MonoBehaviour {

    public GameFieldUIManager fieldUIManager_ = null;

    public UIPlayTween[] messageSlotBox_ = null;

    public UIPlayTween skillTween_ = null;

    public UILabel[] battleMessageText_ = null;
   
    /// <summary>
    /// True from the first show until OnEndCenterBattleMessageOut finds the queue empty. While it
    /// is true, new center messages only queue.
    /// </summary>
    private bool bCenterBattleMessagePlaying_ = false;

    private bool bEnemyBattleMessagePlaying_ = false;

    private bool bPlayerBattleMessagePlaying_ = false;

    public List<string> messageCenterQueue_ = new List<string>();

    public List<string> messageEnemyQueue_ = new List<string>();

    public List<string> messagePlayerQueue_ = new List<string>();

    void Awake()
    {
        bCenterBattleMessagePlaying_ = false;
        bEnemyBattleMessagePlaying_ = false;
        bPlayerBattleMessagePlaying_ = false;
    }

    public void AddCenterBattleMessage(string message)
    {
        // For example, if two messages arrive together, the first is shown and removed, and the
        // second waits until the first's out animation ends.
        messageCenterQueue_.Add(message);

        if (false == bCenterBattleMessagePlaying_)
        {
            bCenterBattleMessagePlaying_ = true;
            PlayCenterMessageBox();
        }
    }

    public void AddEnemyBattleMessage(string message)
    {
        messageEnemyQueue_.Add(message);

        if (false == bEnemyBattleMessagePlaying_)
        {
            bEnemyBattleMessagePlaying_ = true;
            PlayEnemyMessageBox();
        }

    }

    public void AddPlayerBattleMessage(string message)
    {

        messagePlayerQueue_.Add(message);

        if (false == bPlayerBattleMessagePlaying_)
        {
            bPlayerBattleMessagePlaying_ = true;
            PlayPlayerMessageBox();
        }
    }

    private void PlayCenterMessageBox()
    {
        // The head is removed after it is shown, so the queue holds only messages still waiting.
        // This needs at least one entry; both callers guarantee it, one by adding first and the
        // other by checking Count.
        battleMessageText_[0].text = messageCenterQueue_[0];
        // Group 0 selects the in animation; the Out methods use group 1.
        messageSlotBox_[0].tweenGroup = 0;
        messageSlotBox_[0].Play(true);
        messageCenterQueue_.RemoveAt(0);
    }

    private void PlayEnemyMessageBox()
    {
        battleMessageText_[1].text = messageEnemyQueue_[0];
        messageSlotBox_[1].tweenGroup = 0;
        messageSlotBox_[1].Play(true);
        messageEnemyQueue_.RemoveAt(0);
    }

    private void PlayPlayerMessageBox()
    {
        battleMessageText_[2].text = messagePlayerQueue_[0];
        messageSlotBox_[2].tweenGroup = 0;
        messageSlotBox_[2].Play(true);
        messagePlayerQueue_.RemoveAt(0);
    }

    public void OnEndCenterBattleMessageIn()
    {
        // The 1.5 s hold uses Invoke, which runs on scaled time and so pauses while Time.timeScale
        // is zero.
        Invoke("PlayCenterBattleMessageOut", 1.5f);
    }

    public void OnEndEnemyBattleMessageIn()
    {
        Invoke("PlayEnemyBattleMessageOut", 1.5f);
    }

    public void OnEndPlayerBattleMessageIn()
    {
        Invoke("PlayPlayerBattleMessageOut", 1.5f);
    }

    public void OnEndCenterBattleMessageOut()
    {
        // Chains straight to the next message, leaving the playing flag true until the queue
        // drains.
        if (messageCenterQueue_.Count > 0)
        {
            PlayCenterMessageBox();
        }
        else
        {
            bCenterBattleMessagePlaying_ = false;
        }
    }

    public void OnEndEnemyBattleMessageOut()
    {
        if (messageEnemyQueue_.Count > 0)
        {
            PlayEnemyMessageBox();
        }
        else
        {
            bEnemyBattleMessagePlaying_ = false;
        }
    }

    public void OnEndPlayerBattleMessageOut()
    {
        if (messagePlayerQueue_.Count > 0)
        {
            PlayPlayerMessageBox();
        }
        else
        {
            bPlayerBattleMessagePlaying_ = false;
        }
    }


    private void PlayCenterBattleMessageOut()
    {
        messageSlotBox_[0].tweenGroup = 1;
        messageSlotBox_[0].Play(true);
    }

    private void PlayEnemyBattleMessageOut()
    {
        messageSlotBox_[1].tweenGroup = 1;
        messageSlotBox_[1].Play(true);
    }

    private void PlayPlayerBattleMessageOut()
    {
        messageSlotBox_[2].tweenGroup = 1;
        messageSlotBox_[2].Play(true);
    }

    /// <summary>
    /// Only queues and flags are reset, so the next Add on any slot shows its message immediately.
    /// </summary>
    public void ResetMessageQue()
    {
        messagePlayerQueue_.Clear();
        messageEnemyQueue_.Clear();
        messageCenterQueue_.Clear();

        bCenterBattleMessagePlaying_ = false;

        bEnemyBattleMessagePlaying_ = false;

        bPlayerBattleMessagePlaying_ = false;
    }

}
