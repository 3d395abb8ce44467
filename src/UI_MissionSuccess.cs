/*
 * Runs the success screen for main and branch missions. Show reads the current mission from saved
 * data, and UpdateMission fills in the title, rewards, extra-challenge icons and stars while also
 * granting the goods. The panel then animates in with game time paused and an escape handler
 * pushed. CheckButtonShow chooses between an OK-only row and an OK-plus-replay row. OK initialises
 * the next mission and replay restarts the same one; both then call Hide, which restores the time
 * scale, pops the escape handler and animates out, after which the end callback deactivates the
 * object. missionType, missionID and isReplayMission carry the state between these steps.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_MissionSuccess : MonoInstance<UI_MissionSuccess>, UIBase {
  public UI_AnimationCtrl uiAnimationCtrl;

  // 普通奖励项、额外奖励项和星星
  public List<UI_MissionRewardItem> rewardNormalItem;
  /// <summary>
  /// This list needs at least two entries, and rewardNormalItem above needs at least three, because
  /// UpdateMission shows or hides indexes 0 to 1 and 0 to 2 whatever the list lengths are.
  /// </summary>
  public List<UI_MissionRewardItem> rewardExtraItem;
  /// <summary>
  /// Holds one object per star. Index 0 is never hidden, because starNum starts at 1.
  /// </summary>
  public List<GameObject> stars;

  private UI_MissionRelate uiMissionRelate;

  // OK按钮
  public UIButton buttonOK;
  // 任务再来按钮
  public UIButton buttonReplay;
  public UILabel lMissionName;
  public UIButton buttonOK2;
  public GameObject objectOkReplay;
  public GameObject objectOk;
  public GameObject ExtraDescibe1;
  public GameObject ExtraDescibe2;
  public UISprite spriteExtra1;
  public UISprite spriteExtra2;
  public UILabel labelExtra1;
  public UILabel labelExtra2;

  /// <summary>
  /// Show sets these before UpdateMission and CheckButtonShow read them, and the replay button uses
  /// them to restart the same mission.
  /// </summary>
  private MissionUnlockType missionType;
  private int missionID;
  /// <summary>
  /// UpdateMission sets this to true when the mission had already been finished. The OK handler
  /// reads it to skip unlocking the MissionScale button on a replay.
  /// </summary>
  private bool isReplayMission;

  /// <summary>
  /// All three buttons share one handler, which tells them apart by comparing the clicked
  /// GameObject.
  /// </summary>
  void Start() {
    UIEventListener.Get(buttonOK.gameObject).onClick = ButtonOnClicked;
    UIEventListener.Get(buttonOK2.gameObject).onClick = ButtonOnClicked;
    UIEventListener.Get(buttonReplay.gameObject).onClick = ButtonOnClicked;
  }

  // 主线和支线任务成功后所显示的页面
  public void Show(UI_MissionRelate uiParent) {
    // FEATUREVIEW:HIDE
    Adunion4Unity.Instance.HiddenVideoIcon();
    // ADUnion screen
    AdVedioCallBack.Instance.ShowDelayFullScreen("17");

    Debug.Log("+++ UI_MissionSuccess.Show()");
    uiMissionRelate = uiParent;
    gameObject.SetActiveRecursively(true);

    // 默认主线
    missionType = MissionUnlockType.Main;
    // 当前主线任务ID
    missionID = GameDataSave.MissionMainID;
    // 如果是分支线，则覆盖上面的 missionType 和 missionID
    if (GameDataSave.ReceivedCurMissionBranch) {
      missionType = MissionUnlockType.Branch;
      missionID = GameDataSave.MissionBranchID;
    }

    // 刷新UI
    // 上面显示任务名 支线 主线
    // 中间显示成功奖励 里面有额外奖励
    // 下面显示额外挑战，完成了的和没有完成的图标不同
    UpdateMission();

    // The buttons are re-enabled here because Hide disables them and the same object is shown
    // again on the next success.
    EnableButtons();
    // AnimationInFinished runs when the alpha-scale entrance ends. AnimationOutFinished runs after
    // Hide's exit animation and is what finally deactivates the panel.
    uiAnimationCtrl.Show(UIAnimationType.Alpha_Scale,
      AnimationInFinished, AnimationOutFinished);

    // 根据是否有小游戏切换按钮显示
    CheckButtonShow();

    // This runs only after UpdateMission has already read the mission state for rewards and
    // challenge checks.
    MissionCtrl.GetInstance().MissionSuccessClear();

    // 暂停游戏时间
    GameCtrl.SetTimeScale(0f);

    // Show pushes KeyEscapeClicked and Hide pops the same delegate, so each Show must be matched
    // by one Hide.
    UI_Manage.GetInstance().PushInputEscapeLisener(KeyEscapeClicked);
  }

  // 检查任务是否包含小游戏
  void CheckButtonShow() {
    // The loop stops at the first SmallGame entry in the mission's missionTypes list. With no such
    // entry the flag stays false and the OK-plus-replay row is shown.
    bool needSmallGame = false;
    switch (missionType) {
    case MissionUnlockType.Main:
      MissionMainOriData mainMission = MissionMainLoader.GetMissionOriData(missionID);
      for (int i = 0; i < mainMission.missionTypes.Count; ++i) {
        if (mainMission.missionTypes[i] == MissionType.SmallGame) {
          needSmallGame = true;
          break;
        }
      }
      break;
    case MissionUnlockType.Branch:
      MissionBranchOriData branchMission = MissionBranchLoader.GetMissionBranchOriData(missionID);
      for (int i = 0; i < branchMission.missionTypes.Count; ++i) {
        if (branchMission.missionTypes[i] == MissionType.SmallGame) {
          needSmallGame = true;
          break;
        }
      }
      break;
    }
    // 含小游戏时只显示OK，否则显示OK和再来一次

    if (needSmallGame) {
      objectOk.SetActiveRecursively(true);
      objectOkReplay.SetActiveRecursively(false);
    } else {
      objectOk.SetActiveRecursively(false);
      objectOkReplay.SetActiveRecursively(true);
    }
  }

  public void Hide() {
    
    if(Adunion4Unity.needVideoIcon2) {
      Adunion4Unity.Instance.ShowVideoIcon2();
    }
    
    // Buttons are disabled before the exit animation so that a second click during it does
    // nothing. The object stays active until AnimationOutFinished runs.
    this.DisableButtons();

    // 恢复时间缩放
    GameCtrl.RecoverTimeScale();
    UI_Manage.GetInstance().PopInputEscapeLisener(KeyEscapeClicked);

    uiAnimationCtrl.Hide(false);
  }

  // 重置失败计数，并在允许时显示全屏广告
  public void AnimationInFinished() {
    UI_MissionFailed.MissionFailedTimesForAds = 0;
    if(AndroidUnityInteract.CanShowFullScreen()) {
      AndroidUnityInteract.showFullScreenSmall();
    }
  }

  public void AnimationOutFinished() {
    gameObject.SetActiveRecursively(false);
  }

  public void EnableButtons() {
    buttonOK.isEnabled = true;
    buttonOK2.isEnabled = true;
    buttonReplay.isEnabled = true;
  }

  public void DisableButtons() {
    buttonOK.isEnabled = false;
    buttonOK2.isEnabled = false;
    buttonReplay.isEnabled = false;
  }

  public void KeyEscapeClicked() {
    // Escape only dismisses a small full-screen ad if one is showing. It never closes this panel;
    // that takes OK or replay.
    if(AndroidUnityInteract.isFullScreenSmallShowing()) {
      AndroidUnityInteract.hideFullScreenSmall();
    }
  }

  private void ButtonOnClicked(GameObject button) {
    if(button == this.buttonOK.gameObject || button == this.buttonOK2.gameObject) {
      // This flag limits the block to the first OK press ever, and it is set whatever the mission
      // is. So the MissionScale button opens only if that first press follows a first clear of
      // main mission 0.
      if(!GameDataSave.HasPlayedMissionScale) {
        // 首次完成第一个主线任务时打开 MissionScale 按钮
        if(!isReplayMission && missionType == MissionUnlockType.Main
          && missionID == 0) {
            UI_Manage.GetInstance().uiPlayingUICreator.OpenButtonMissionScale();
        }
        GameDataSave.HasPlayedMissionScale = true;
      }

      AudioController.GetInstance().PlaySound(AudioName.ui_button_normal, 1f);
      // 初始化下一个任务
      MissionCtrl.GetInstance().InitNextMission();
      this.Hide();
    } else if(button == buttonReplay.gameObject) {
      AudioController.GetInstance().PlaySound(AudioName.ui_button_normal, 1f);
      // Replays the mission captured in Show rather than reading it again from saved data.
      MissionCtrl.GetInstance().ReplayMission(missionType, missionID);
      this.Hide();
    }
  }

  // 上面显示任务名 支线 主线
  // 中间显示成功奖励 里面有额外奖励
  // 下面显示额外挑战，完成了的和没有完成的图标不同
  private void UpdateMission() {
    // FEATUREVIEW:WIN
    AudioController.GetInstance().PlaySound(AudioName.win, 1f);

    // The count is one base star plus one per extra challenge counted as finished, so it ranges
    // from 1 to 3. For example, a done first challenge plus an absent second one gives 3, since an
    // absent challenge counts as done.
    int starNum = 1;

    // 对应的主线/支线任务标题
    if(GameDataSave.ReceivedCurMissionMain) {
      // ReceivedCurMissionMain chooses both the title table and the analytics event, and missionID
      // indexes that table.
      lMissionName.text = MissionString.MissionMainTitle[missionID];
      // FLURRY:任务已经赢了（主or支）
      AndroidUnityInteract.FlurryTouched(AndroidUnityInteract.FlurryType.main_quest_win, missionID);
    } else {
      lMissionName.text = MissionString.MissionBranchTitle[missionID];
      AndroidUnityInteract.FlurryTouched(AndroidUnityInteract.FlurryType.side_quest_win, missionID);
    }

    // 普通奖励和额外奖励的ID与数量
    List<int> ids = new List<int>();
    // ids and nums hold the normal rewards, and sids and snums the extra-challenge rewards. Each
    // pair is a set of parallel lists: index i in one belongs with index i in the other.
    List<int> nums = new List<int>();
    List<int> sids = new List<int>();
    List<int> snums = new List<int>();

    switch (missionType) {
    case MissionUnlockType.Main:
      MissionMainOriData mainOri = MissionMainLoader.GetMissionOriData(missionID);
      MissionMainRealData mainReal = MissionMainLoader.GetMissionMainRealData(missionID);

      // 已完成过的任务发放重玩奖励，否则发放首次奖励
      if(mainReal.hasFinished) {
        // A repeat clear pays up to two replay rewards, while a first clear pays up to three
        // reward slots. Slots whose ID is 0 or less are skipped, so when only reward_ID1 is set
        // the lists hold one entry.
        this.isReplayMission = true;
        // 主线
        if(mainOri.replay_ID1 > 0) {
          ids.Add(mainOri.replay_ID1);
          nums.Add(mainOri.replay_num1);
        }
        if(mainOri.replay_ID2 > 0) {
          ids.Add(mainOri.replay_ID2);
          nums.Add(mainOri.replay_num2);
        }
      } else {
        if(mainOri.reward_ID1 > 0) {
          ids.Add(mainOri.reward_ID1);
          nums.Add(mainOri.reward_num1);
        }
        if(mainOri.reward_ID2 > 0) {
          ids.Add(mainOri.reward_ID2);
          nums.Add(mainOri.reward_num2);
        }
        if(mainOri.reward_ID3 > 0) {
          ids.Add(mainOri.reward_ID3);
          nums.Add(mainOri.reward_num3);
        }
      }
      // 主线奖励读取结束

      // 额外挑战1
      if(mainOri.specialMission01 != SpecialMission.None) {
        // An extra challenge pays only the first time it is met. Once hasFinishedSpecial1 is true
        // on the real data, later clears skip both the check and the reward, yet still show the
        // finished icon and count the star.
        if(!mainReal.hasFinishedSpecial1) {
          if(MissionCtrl.GetInstance().CheckSpecialFinished(
            mainOri.specialMission01, mainOri.special_01_para, false)) {
              sids.Add(mainOri.special_ID1);
              snums.Add(mainOri.special_num1);
              // The flag is set in the same step that queues the reward, so one clear both pays
              // the reward and marks the challenge done.
              mainReal.hasFinishedSpecial1 = true;
          }
          // 未完成则显示未完成图标
          else {
            spriteExtra1.spriteName = MyString.SpecMisNoHaveUIname;
          }
        }
      }
      // 没有额外挑战时隐藏描述并视为完成
      else {
        ExtraDescibe1.SetActiveRecursively(false);
        // An absent challenge is marked finished, so it still earns a star and the finished icon
        // even though its description row is hidden.
        mainReal.hasFinishedSpecial1 = true;
      }
      if(mainReal.hasFinishedSpecial1) {
        starNum++;
        // 显示已完成图标
        spriteExtra1.spriteName = MyString.SpecMisFinishedUIname;
      }

      // 同上
      if(mainOri.specialMission02 != SpecialMission.None) {
        if(!mainReal.hasFinishedSpecial2) {
          if(MissionCtrl.GetInstance().CheckSpecialFinished(
            mainOri.specialMission02, mainOri.special_02_para, false)) {
              sids.Add(mainOri.special_ID2);
              snums.Add(mainOri.special_num2);
              mainReal.hasFinishedSpecial2 = true;
          } else {
            spriteExtra2.spriteName = MyString.SpecMisNoHaveUIname;
          }
        }
      } else {
        ExtraDescibe2.SetActiveRecursively(false);
        mainReal.hasFinishedSpecial2 = true;
      }
      if(mainReal.hasFinishedSpecial2) {
        starNum++;
        spriteExtra2.spriteName = MyString.SpecMisFinishedUIname;
      }

      // Both description texts are set even when a row was hidden above.
      labelExtra1.text = MissionString.SpecialMissionMainDescibe1[missionID];
      labelExtra2.text = MissionString.SpecialMissionMainDescibe2[missionID];
      break;
    case MissionUnlockType.Branch:
      MissionBranchOriData branchOri = MissionBranchLoader.GetMissionBranchOriData(missionID);
      MissionBranchRealData branchReal = MissionBranchLoader.GetMissionBranchRealData(missionID);

      // Branch missions follow the same reward and challenge rules as main missions, but use the
      // branch loader's data and the branch description tables.
      if(branchReal.hasFinished) {
        this.isReplayMission = true;
        if(branchOri.replay_ID1 > 0) {
          ids.Add(branchOri.replay_ID1);
          nums.Add(branchOri.replay_num1);
        }
        if(branchOri.replay_ID2 > 0) {
          ids.Add(branchOri.replay_ID2);
          nums.Add(branchOri.replay_num2);
        }
      } else {
        if(branchOri.reward_ID1 > 0) {
          ids.Add(branchOri.reward_ID1);
          nums.Add(branchOri.reward_num1);
        }
        if(branchOri.reward_ID2 > 0) {
          ids.Add(branchOri.reward_ID2);
          nums.Add(branchOri.reward_num2);
        }
        if(branchOri.reward_ID3 > 0) {
          ids.Add(branchOri.reward_ID3);
          nums.Add(branchOri.reward_num3);
        }
      }

      if(branchOri.specialMission01 != SpecialMission.None) {
        if(!branchReal.hasFinishedSpecial1) {
          if(MissionCtrl.GetInstance().CheckSpecialFinished(
            branchOri.specialMission01, branchOri.special_01_para, false)) {
              sids.Add(branchOri.special_ID1);
              snums.Add(branchOri.special_num1);
              branchReal.hasFinishedSpecial1 = true;
          } else {
            spriteExtra1.spriteName = MyString.SpecMisNoHaveUIname;
          }
        }
      } else {
        ExtraDescibe1.SetActiveRecursively(false);
        branchReal.hasFinishedSpecial1 = true;
      }
      if(branchReal.hasFinishedSpecial1) {
        starNum++;
        spriteExtra1.spriteName = MyString.SpecMisFinishedUIname;
      }

      if(branchOri.specialMission02 != SpecialMission.None) {
        if(!branchReal.hasFinishedSpecial2) {
          if(MissionCtrl.GetInstance().CheckSpecialFinished(
            branchOri.specialMission02, branchOri.special_02_para, false)) {
              sids.Add(branchOri.special_ID2);
              snums.Add(branchOri.special_num2);
              branchReal.hasFinishedSpecial2 = true;
          } else {
            spriteExtra2.spriteName = MyString.SpecMisNoHaveUIname;
          }
        }
      } else {
        ExtraDescibe2.SetActiveRecursively(false);
        branchReal.hasFinishedSpecial2 = true;
      }
      if(branchReal.hasFinishedSpecial2) {
        starNum++;
        spriteExtra2.spriteName = MyString.SpecMisFinishedUIname;
      }

      labelExtra1.text = MissionString.SpecialMissionBranchDescibe1[missionID];
      labelExtra2.text = MissionString.SpecialMissionBranchDescibe2[missionID];
      break;
    }

    // 主支任务通用
    for(int i = 0; i < ids.Count; i++) {
      // GoodsLoader maps each reward ID to a drop type. The gold bonus applies only while a
      // GameCtrl instance exists.
      DropGoodsType dropType = GoodsLoader.GetGoodsOriData(ids[i]).dropGoodsType;
      if(dropType == DropGoodsType.Gold && GameCtrl.GetInstance() != null) {
        // 更多金币
        float addPercent = GameCtrl.GetInstance().m_pCtrlPlayer.m_dMyCtrlPlayerData.m_dPropertyAdd.GetMoreGold;
        if(addPercent > float.Epsilon) {
          // The bonus is truncated toward zero. For 100 gold with GetMoreGold 0.15, 15 is added,
          // giving 115; for 5 gold the extra 0.75 truncates to 0. The boosted amount is both
          // displayed and granted.
          nums[i] += (int)(addPercent * nums[i]);
        }
      }

      rewardNormalItem[i].Show(dropType, nums[i]);
      // Goods are granted in the same pass that displays them, so each Show of this screen pays
      // the listed rewards once.
      MissionCtrl.AddPlayerGoods(dropType, nums[i]);
    }
    // 隐去剩余，不够 3 个的
    for(int i = ids.Count; i < 3; i++) {
      rewardNormalItem[i].Hide();
    }

    // 主支任务通用
    for(int i = 0; i < sids.Count; i++) {
      DropGoodsType dropType = GoodsLoader.GetGoodsOriData(sids[i]).dropGoodsType;
      if(dropType == DropGoodsType.Gold && GameCtrl.GetInstance() != null) {
        // 追加更多金币
        float addPercent = GameCtrl.GetInstance().m_pCtrlPlayer.m_dMyCtrlPlayerData.m_dPropertyAdd.GetMoreGold;
        if(addPercent > float.Epsilon) {
          // Extra rewards get the same truncated gold bonus as normal rewards.
          snums[i] += (int)(addPercent * snums[i]);
        }
      }

      rewardExtraItem[i].Show(dropType, snums[i]);
      MissionCtrl.AddPlayerGoods(dropType, snums[i]);
    }
    // 隐去剩余，不够 2 个的
    for(int i = sids.Count; i < 2; i++) {
      rewardExtraItem[i].Hide();
    }

    // 隐藏未获得的星星
    for(int i = starNum; i < stars.Count; i++) {
      stars[i].SetActiveRecursively(false);
    }
  }
}
