/*
 * Runs the mission-offer popup. Show stores the mission kind and ID, fills the labels and reward
 * slots, plays the open animation, sets time scale to 0 and registers an escape handler. Hide
 * restores time scale, removes the handler and plays the close animation, after which
 * AnimationOutFinished deactivates the object. Either button closes the popup, and accept first
 * asks MissionCtrl to accept the mission. When a main or side mission is already received, the
 * popup shows that one as accepted instead of offering a new one.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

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
        // Both buttons share one handler, which tells them apart by the GameObject passed in.
        UIEventListener.Get(buttonAccept.gameObject).onClick = ButtonOnClicked;
    }

    void Update()
    {
        if (!buttonEnable)
            return;
    }

    /// <summary>
    /// Activating the object recursively before UpdateMission also re-enables the ExtraDescibe
    /// panels that SetRewardItem may have hidden during an earlier showing, so both start visible
    /// each time. Time scale 0 and the pushed escape handler are undone in Hide, so each Show must
    /// be paired with one Hide.
    /// </summary>
    public void Show(UI_MissionRelate uiParent, MissionUnlockType _missionType, int _missionID)
    {
        Adunion4Unity.Instance.HiddenVideoIcon();
		Debug.Log("+++ UI_MissionAccept.Show()");
        uiMissionRelate = uiParent;
        missionUnlockType = _missionType;
        missionID = _missionID;
        gameObject.SetActiveRecursively(true);
        UpdateMission();
        EnableButtons();

        uiAnimationCtrl.Show(UIAnimationType.Alpha_Scale, null, AnimationOutFinished);

        GameCtrl.SetTimeScale(0);
        UI_Manage.GetInstance().PushInputEscapeLisener(KeyEscapeClicked);
    }

    /// <summary>
    /// Buttons are disabled before the close animation, so clicks and escape presses during it do
    /// nothing; the object is deactivated only when the animation calls AnimationOutFinished.
    /// </summary>
    public void Hide()
    {
        if (Adunion4Unity.needVideoIcon2)
        {
            Adunion4Unity.Instance.ShowVideoIcon2();
        }
        DisableButtons();

        GameCtrl.RecoverTimeScale();
        UI_Manage.GetInstance().PopInputEscapeLisener(KeyEscapeClicked);

        uiAnimationCtrl.Hide(false);
    }

    public void AnimationOutFinished()
    {
        gameObject.SetActiveRecursively(false);
    }

    /// <summary>
    /// With no main or side mission received, the accept button is shown and the title, name and
    /// description come from the mission this popup was opened for. Otherwise the accept button is
    /// hidden, the accepted label is shown, and name and description come from the saved current
    /// mission; a received side mission overwrites the main one, and the title keeps its previous
    /// text.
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
            // Saved IDs are checked against the loader's kind count before indexing the string
            // tables; an out-of-range ID leaves the previous text in place.
            if (GameDataSave.ReceivedCurMissionMain && GameDataSave.MissionMainID >= 0 && GameDataSave.MissionMainID < MissionMainLoader.GetMissionKindIDs().Count)
            {
                lMissionName.text = MissionString.MissionMainTitle[GameDataSave.MissionMainID];
                lMissionDescribe.text = MissionString.MissionMainDescribe[GameDataSave.MissionMainID];
            }
            if (GameDataSave.ReceivedCurMissionBranch)
            {
                if (GameDataSave.MissionBranchID >= 0 && GameDataSave.MissionBranchID < MissionBranchLoader.GetMissionBranchKindIDs().Count)
                {
                    lMissionName.text = MissionString.MissionBranchTitle[GameDataSave.MissionBranchID];
                    lMissionDescribe.text = MissionString.MissionBranchDescribe[GameDataSave.MissionBranchID];
                }
            }
        }

        // Rewards always follow missionUnlockType and missionID, even when the labels above show a
        // different, already received mission.
        SetRewardItem();
    }

    /// <summary>
    /// Builds parallel ID and count lists, then fills fixed reward slots. A negative ID marks an
    /// empty reward entry and is skipped. An extra reward is listed only when its special mission
    /// is set and not yet finished; otherwise its description panel is deactivated.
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
                MissionMainOriData mainOriData = MissionMainLoader.GetMissionOriData(missionID);
                MissionMainRealData mainRealData = MissionMainLoader.GetMissionMainRealData(missionID);
                //Normal
                if (mainRealData.hasFinished)
                {
                    // A finished mission offers only its two replay rewards instead of the three
                    // first-time rewards.
                    if (mainOriData.replay_ID1 >= 0)
                    {
                        normalRewardIDList.Add(mainOriData.replay_ID1);
                        normalRewardNumList.Add(mainOriData.replay_num1);
                    }
                    if (mainOriData.replay_ID2 >= 0)
                    {
                        normalRewardIDList.Add(mainOriData.replay_ID2);
                        normalRewardNumList.Add(mainOriData.replay_num2);
                    }
                }
                else
                {
                    if (mainOriData.reward_ID1 >= 0)
                    {
                        normalRewardIDList.Add(mainOriData.reward_ID1);
                        normalRewardNumList.Add(mainOriData.reward_num1);
                    }
                    if (mainOriData.reward_ID2 >= 0)
                    {
                        normalRewardIDList.Add(mainOriData.reward_ID2);
                        normalRewardNumList.Add(mainOriData.reward_num2);
                    }
                    if (mainOriData.reward_ID3 >= 0)
                    {
                        normalRewardIDList.Add(mainOriData.reward_ID3);
                        normalRewardNumList.Add(mainOriData.reward_num3);
                    }
                }

                //Special
                if (mainOriData.specialMission01 != SpecialMission.None && !mainRealData.hasFinishedSpecial1)
                {
                    // Extras are appended in order, so if only the second special applies, its
                    // reward fills extra slot 0 while its text goes to labelExtra2.
                    extraRewardIDList.Add(mainOriData.special_ID1);
                    extraRewardNumList.Add(mainOriData.special_num1);
					labelExtra1.text = MissionString.SpecialMissionMainDescibe1[missionID];
                }
                else { ExtraDescibe1.SetActiveRecursively(false); }
                if (mainOriData.specialMission02 != SpecialMission.None && !mainRealData.hasFinishedSpecial2)
                {
                    extraRewardIDList.Add(mainOriData.special_ID2);
                    extraRewardNumList.Add(mainOriData.special_num2);
					labelExtra2.text = MissionString.SpecialMissionMainDescibe2[missionID];
                }
                else { ExtraDescibe2.SetActiveRecursively(false); }
                break;
            case MissionUnlockType.Branch:
                MissionBranchOriData branchOriData = MissionBranchLoader.GetMissionBranchOriData(missionID);
                MissionBranchRealData branchRealData = MissionBranchLoader.GetMissionBranchRealData(missionID);
                //Normal
                if (branchRealData.hasFinished)
                {
                    if (branchOriData.replay_ID1 >= 0)
                    {
                        normalRewardIDList.Add(branchOriData.replay_ID1);
                        normalRewardNumList.Add(branchOriData.replay_num1);
                    }
                    if (branchOriData.replay_ID2 >= 0)
                    {
                        normalRewardIDList.Add(branchOriData.replay_ID2);
                        normalRewardNumList.Add(branchOriData.replay_num2);
                    }
                }
                else
                {
                    if (branchOriData.reward_ID1 >= 0)
                    {
                        normalRewardIDList.Add(branchOriData.reward_ID1);
                        normalRewardNumList.Add(branchOriData.reward_num1);
                    }
                    if (branchOriData.reward_ID2 >= 0)
                    {
                        normalRewardIDList.Add(branchOriData.reward_ID2);
                        normalRewardNumList.Add(branchOriData.reward_num2);
                    }
                    if (branchOriData.reward_ID3 >= 0)
                    {
                        normalRewardIDList.Add(branchOriData.reward_ID3);
                        normalRewardNumList.Add(branchOriData.reward_num3);
                    }
                }
                //Special
                if (branchOriData.specialMission01 != SpecialMission.None && !branchRealData.hasFinishedSpecial1)
                {
                    extraRewardIDList.Add(branchOriData.special_ID1);
                    extraRewardNumList.Add(branchOriData.special_num1);
					labelExtra1.text = MissionString.SpecialMissionBranchDescibe1[missionID];
                }
                else { ExtraDescibe1.SetActiveRecursively(false); }
                if (branchOriData.specialMission02 != SpecialMission.None && !branchRealData.hasFinishedSpecial2)
                {
                    extraRewardIDList.Add(branchOriData.special_ID2);
                    extraRewardNumList.Add(branchOriData.special_num2);
					labelExtra2.text = MissionString.SpecialMissionBranchDescibe2[missionID];
				}
                else { ExtraDescibe2.SetActiveRecursively(false); }
                break;
        }

        //设置NormalRewardItem
        for (int i = 0; i < normalRewardIDList.Count; ++i)
        {
            // Each slot shows the goods drop type looked up from the reward ID. rewardNormalItem
            // needs at least three entries and rewardExtraItem at least two, because unused slots
            // are hidden up to those sizes; for example, two normal rewards show slots 0 and 1 and
            // hide slot 2.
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
        // Escape acts as the back button only while that button is active and enabled, so it is
        // ignored once Hide has disabled the buttons.
        if (buttonBack.gameObject.active && buttonBack.isEnabled)
            ButtonOnClicked(buttonBack.gameObject);
    }

    /// <summary>
    /// Accept sends the stored kind and ID to MissionCtrl before closing, while back only closes;
    /// clicks from any other object are ignored.
    /// </summary>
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

            MissionCtrl.GetInstance().AcceptMission(missionUnlockType, missionID);
            Hide();
        }
    }
}
