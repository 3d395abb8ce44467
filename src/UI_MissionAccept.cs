using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Quest offer panel. While it is open, time is paused and an escape listener is pushed; Hide must
/// undo both.
/// </summary>
public class UI_MissionAccept : MonoBehaviour
{
    public UI_AnimationCtrl uiAnimationCtrl;

    private UI_MissionRelate uiMissionRelate;

    public UIButton buttonBack;
    public UIButton buttonAccept;

    public UILabel lMissionTitle;
    public UILabel lMissionName;
    public UILabel lMissionDescribe;

    public UILabel lMissionAccepted;

    public GameObject ExtraDescibe1;
    public GameObject ExtraDescibe2;
	public UILabel labelExtra1;
	public UILabel labelExtra2;

    private MissionUnlockType missionUnlockType;
    private int missionID;

    public List<UI_MissionRewardItem> rewardNormalItem = new List<UI_MissionRewardItem>();
    public List<UI_MissionRewardItem> rewardExtraItem = new List<UI_MissionRewardItem>();

    private bool buttonEnable = true;

    void Start()
    {
        //button press
        UIEventListener.Get(buttonBack.gameObject).onClick = ButtonOnClicked;
        UIEventListener.Get(buttonAccept.gameObject).onClick = ButtonOnClicked;
    }

    void Update()
    {
        if (!buttonEnable)
            return;
    }

    public void Show(UI_MissionRelate uiParent, MissionUnlockType _missionType, int _missionID)
    {
        Adunion4Unity.Instance.HiddenVideoIcon();
		Debug.Log("+++ UI_MissionAccept.Show()");
        uiMissionRelate = uiParent;
        missionUnlockType = _missionType;
        missionID = _missionID;
        // This activates every child first. UpdateMission and SetRewardItem then turn off the
        // parts not needed. Reversing the order would show them all again.
        gameObject.SetActiveRecursively(true);
        UpdateMission();
        EnableButtons();

        // The panel is deactivated only when the out animation reports it has finished.
        uiAnimationCtrl.Show(UIAnimationType.Alpha_Scale, null, AnimationOutFinished);

        // Time scale 0 pauses the game until Hide calls RecoverTimeScale.
        GameCtrl.SetTimeScale(0);
        UI_Manage.GetInstance().PushInputEscapeLisener(KeyEscapeClicked);
    }

    public void Hide()
    {
        if (Adunion4Unity.needVideoIcon2)
        {
            Adunion4Unity.Instance.ShowVideoIcon2();
        }
        // Buttons are disabled before the out animation starts, so the panel cannot be clicked or
        // escaped twice while it fades.
        DisableButtons();

        GameCtrl.RecoverTimeScale();
        // The same delegate pushed in Show must be popped here, so the listener stack stays
        // balanced.
        UI_Manage.GetInstance().PopInputEscapeLisener(KeyEscapeClicked);

        uiAnimationCtrl.Hide(false);
    }

    public void AnimationOutFinished()
    {
        gameObject.SetActiveRecursively(false);
    }

    /// <summary>
    /// If a main or side quest is already received, the accept button is hidden. The text then
    /// shows that received quest, not the one offered.
    /// </summary>
    public void UpdateMission()
    {
        if (!GameDataSave.ReceivedCurMissionMain && !GameDataSave.ReceivedCurMissionBranch)
        {
            buttonAccept.gameObject.SetActiveRecursively(true);
            lMissionAccepted.gameObject.SetActiveRecursively(false);
            switch (missionUnlockType)
            {
                case MissionUnlockType.Main:
                    lMissionTitle.text = "MAIN QUEST";
                    lMissionName.text = MissionString.MissionMainTitle[missionID];
                    lMissionDescribe.text = MissionString.MissionMainDescribe[missionID];
                    break;
                case MissionUnlockType.Branch:
                    lMissionTitle.text = "SIDE QUEST";
                    lMissionName.text = MissionString.MissionBranchTitle[missionID];
                    lMissionDescribe.text = MissionString.MissionBranchDescribe[missionID];
                    break;
            }
        }
        else
        {
            buttonAccept.gameObject.SetActiveRecursively(false);
            lMissionAccepted.gameObject.SetActiveRecursively(true);
            // The ID is range-checked against the loader's list before it indexes the string
            // tables.
            if (GameDataSave.ReceivedCurMissionMain && GameDataSave.MissionMainID >= 0 && GameDataSave.MissionMainID < MissionMainLoader.GetMissionKindIDs().Count)
            {
                lMissionName.text = MissionString.MissionMainTitle[GameDataSave.MissionMainID];
                lMissionDescribe.text = MissionString.MissionMainDescribe[GameDataSave.MissionMainID];
            }
            // This runs after the main check, so when both quests are received, the side quest's
            // text wins. The title label keeps its previous text in this branch.
            if (GameDataSave.ReceivedCurMissionBranch)
            {
                if (GameDataSave.MissionBranchID >= 0 && GameDataSave.MissionBranchID < MissionBranchLoader.GetMissionBranchKindIDs().Count)
                {
                    lMissionName.text = MissionString.MissionBranchTitle[GameDataSave.MissionBranchID];
                    lMissionDescribe.text = MissionString.MissionBranchDescribe[GameDataSave.MissionBranchID];
                }
            }
        }

        SetRewardItem();
    }

    /// <summary>
    /// Normal rewards are the replay rewards (up to two) once the quest is finished, or the
    /// first-time rewards (up to three) before that. An ID below zero marks an empty slot.
    /// </summary>
    public void SetRewardItem()
    {
        List<int> normalRewardIDList = new List<int>();
        List<int> normalRewardNumList = new List<int>();
        List<int> extraRewardIDList = new List<int>();
        List<int> extraRewardNumList = new List<int>();

        //获取当前Mission以及完成情况
        switch (missionUnlockType)
        {
            case MissionUnlockType.Main:
                MissionMainOriData data = MissionMainLoader.GetMissionOriData(missionID);
                MissionMainRealData mainRealData = MissionMainLoader.GetMissionMainRealData(missionID);
                //Normal
                if (mainRealData.hasFinished)
                {
                    if (data.replay_ID1 >= 0)
                    {
                        normalRewardIDList.Add(data.replay_ID1);
                        normalRewardNumList.Add(data.replay_num1);
                    }
                    if (data.replay_ID2 >= 0)
                    {
                        normalRewardIDList.Add(data.replay_ID2);
                        normalRewardNumList.Add(data.replay_num2);
                    }
                }
                else
                {
                    if (data.reward_ID1 >= 0)
                    {
                        normalRewardIDList.Add(data.reward_ID1);
                        normalRewardNumList.Add(data.reward_num1);
                    }
                    if (data.reward_ID2 >= 0)
                    {
                        normalRewardIDList.Add(data.reward_ID2);
                        normalRewardNumList.Add(data.reward_num2);
                    }
                    if (data.reward_ID3 >= 0)
                    {
                        normalRewardIDList.Add(data.reward_ID3);
                        normalRewardNumList.Add(data.reward_num3);
                    }
                }

                //Special
                if ((int)data.specialMission01 != 0 && !mainRealData.hasFinishedSpecial1)
                {
                    extraRewardIDList.Add(data.special_ID1);
                    extraRewardNumList.Add(data.special_num1);
					labelExtra1.text = MissionString.SpecialMissionMainDescibe1[missionID];
                }
                else { ExtraDescibe1.SetActiveRecursively(false); }
                if ((int)data.specialMission02 != 0 && !mainRealData.hasFinishedSpecial2)
                {
                    extraRewardIDList.Add(data.special_ID2);
                    extraRewardNumList.Add(data.special_num2);
					labelExtra2.text = MissionString.SpecialMissionMainDescibe2[missionID];
                }
                else { ExtraDescibe2.SetActiveRecursively(false); }
                break;
            case MissionUnlockType.Branch:
                MissionBranchOriData data0 = MissionBranchLoader.GetMissionBranchOriData(missionID);
                MissionBranchRealData branchRealData = MissionBranchLoader.GetMissionBranchRealData(missionID);
                //Normal
                if (branchRealData.hasFinished)
                {
                    if (data0.replay_ID1 >= 0)
                    {
                        normalRewardIDList.Add(data0.replay_ID1);
                        normalRewardNumList.Add(data0.replay_num1);
                    }
                    if (data0.replay_ID2 >= 0)
                    {
                        normalRewardIDList.Add(data0.replay_ID2);
                        normalRewardNumList.Add(data0.replay_num2);
                    }
                }
                else
                {
                    if (data0.reward_ID1 >= 0)
                    {
                        normalRewardIDList.Add(data0.reward_ID1);
                        normalRewardNumList.Add(data0.reward_num1);
                    }
                    if (data0.reward_ID2 >= 0)
                    {
                        normalRewardIDList.Add(data0.reward_ID2);
                        normalRewardNumList.Add(data0.reward_num2);
                    }
                    if (data0.reward_ID3 >= 0)
                    {
                        normalRewardIDList.Add(data0.reward_ID3);
                        normalRewardNumList.Add(data0.reward_num3);
                    }
                }
                //Special
                if ((int)data0.specialMission01 != 0 && !branchRealData.hasFinishedSpecial1)
                {
                    extraRewardIDList.Add(data0.special_ID1);
                    extraRewardNumList.Add(data0.special_num1);
					labelExtra1.text = MissionString.SpecialMissionBranchDescibe1[missionID];
                }
                else { ExtraDescibe1.SetActiveRecursively(false); }
                if ((int)data0.specialMission02 != 0 && !branchRealData.hasFinishedSpecial2)
                {
                    extraRewardIDList.Add(data0.special_ID2);
                    extraRewardNumList.Add(data0.special_num2);
					labelExtra2.text = MissionString.SpecialMissionBranchDescibe2[missionID];
				}
                else { ExtraDescibe2.SetActiveRecursively(false); }
                break;
        }

        //设置NormalRewardItem
        for (int i = 0; i < normalRewardIDList.Count; ++i)
        {
            rewardNormalItem[i].Show(GoodsLoader.GetGoodsOriData(normalRewardIDList[i]).dropGoodsType, normalRewardNumList[i]);
        }
        for (int i = normalRewardIDList.Count; i < 3; ++i)
        {
            rewardNormalItem[i].Hide();
        }


        //设置ExtraRewardItem
        for (int i = 0; i < extraRewardIDList.Count; ++i)
        {
            rewardExtraItem[i].Show(GoodsLoader.GetGoodsOriData(extraRewardIDList[i]).dropGoodsType, extraRewardNumList[i]);
        }
        for (int i = extraRewardIDList.Count; i < 2; ++i)
        {
            rewardExtraItem[i].Hide();
        }
    }

    public void EnableButtons()
    {
        buttonEnable = true;
        buttonBack.isEnabled = true;
        buttonAccept.isEnabled = true;
    }

    public void DisableButtons()
    {
        buttonEnable = false;
        buttonBack.isEnabled = false;
        buttonAccept.isEnabled = false;
    }

    public void KeyEscapeClicked()
    {
        // Escape acts only while the back button is active and enabled, so it does nothing after
        // Hide has disabled it.
        if (buttonBack.gameObject.active && buttonBack.isEnabled)
            ButtonOnClicked(buttonBack.gameObject);
    }

    private void ButtonOnClicked(GameObject button)
    {
        if (button == buttonBack.gameObject)
        {
            AudioController.GetInstance().PlaySound(AudioName.ui_button_close, 1.0f);

            Hide();
        }
        else if (button == buttonAccept.gameObject)
        {
            AudioController.GetInstance().PlaySound(AudioName.ui_button_normal, 1.0f);

            // The quest is accepted before Hide restores the time scale and pops the escape
            // listener.
            MissionCtrl.GetInstance().AcceptMission(missionUnlockType, missionID);
            Hide();
        }
    }
}
