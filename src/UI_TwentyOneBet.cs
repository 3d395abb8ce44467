/*
 * Lets the player choose a stake and pay it before a round starts. The stake stays between a
 * minimum and a maximum and moves in fixed steps. It can be changed with the plus and minus
 * buttons or with a scroll bar. Both paths write curBet and call UpdateBetState, which refreshes
 * the label, the currency icon and, for button changes, the bar position. AcceptGame takes the
 * stake from gold or gems, stores it in TwentyOneCtrl.BetNumber and sends a finish-bet message to
 * the player controller. If the player has too little, it opens the matching top-up instead. Show
 * must run first, because it supplies the playing screen used for top-ups.
 */
using UnityEngine;

public class UI_TwentyOneBet : MonoBehaviour {

   private bool buttonEnable = true;
   private UI_TwentyOnePlaying uiPlaying;
   /// <summary>
   /// When false, the next OnValueChange call only sets this back to true and returns. A bar move
   /// made by UpdateBetState(true) therefore never feeds back into curBet.
   /// </summary>
   private bool ShouldChangeBar = true;

   public UIButton buttonAdd;
   public UIButton buttonSub;
   public UIButton buttonBet;
   public UILabel lBetNum;
   public UISprite sBetType;
   public UIScrollBar uiScrollBar;

   public PriceType priceType = PriceType.Gold;
   /// <summary>
   /// The defaults give a stake from 100 to 2000 in steps of 100. Show lowers these on very weak
   /// phones.
   /// </summary>
   private int minBet = 100;
   private int maxBet = 2000;
   private int addNum = 100;

   private int curBet = 100;

   // Use this for initialization
   void Start ()
   {
       UIEventListener.Get(buttonAdd.gameObject).onClick = ButtonOnClicked;
       UIEventListener.Get(buttonSub.gameObject).onClick = ButtonOnClicked;
       UIEventListener.Get(buttonBet.gameObject).onClick = ButtonOnClicked;
	}
	
	// Update is called once per frame
	void Update ()
   {
       if (!buttonEnable)
       {
           return;
       }
	}

   public void Show(UI_TwentyOnePlaying _uiPlaying)
   {
       uiPlaying = _uiPlaying;
       gameObject.SetActiveRecursively(true);

       // On such phones the range becomes 50 to 500 in steps of 50, and the stake is reset to 50.
       // On other phones curBet is never reset here, so the last chosen stake carries over to the
       // next Show.
       if (GameSystemSetting.IsVeryBadPhone())
       {
           minBet = 50;
           maxBet = 500;
           addNum = 50;
           curBet = 50;
       }

       UpdateBetState(true);
       EnableButtons();
   }

   public void Hide(object param)
   {
       gameObject.SetActiveRecursively(false);
   }

   public void EnableButtons()
   {
       buttonEnable = true;

       buttonAdd.isEnabled = true;
       buttonSub.isEnabled = true;
       buttonBet.isEnabled = true;
   }

   public void DisableButtons()
   {
       buttonEnable = false;

       buttonAdd.isEnabled = false;
       buttonSub.isEnabled = false;
       buttonBet.isEnabled = false;
   }

   private void ButtonOnClicked(GameObject button)
   {
       if (button == buttonAdd.gameObject)
       {
           AudioController.GetInstance().PlaySound(AudioName.ui_button_normal);

           // Example: at 2000, adding 100 gives 2100, which is clamped back to 2000.
           curBet = Mathf.Clamp(curBet + addNum, minBet, maxBet);
           UpdateBetState(true);
       }
       else if (button == buttonSub.gameObject)
       {
           AudioController.GetInstance().PlaySound(AudioName.ui_button_normal);

           curBet = Mathf.Clamp(curBet - addNum, minBet, maxBet);
           UpdateBetState(true);
       }
       else if (button == buttonBet.gameObject)
       {
           // AcceptGame runs before the bet sound, so the sound plays even when the player lacks
           // funds and the top-up opens.
           AcceptGame();
           AudioController.GetInstance().PlaySound(AudioName.game_jack_bet);
       }
   }

   public void OnValueChange()
   {
       if (!ShouldChangeBar)
       {
           ShouldChangeBar = true;
           return;
       }

       // Within 2% of either end, the bar snaps to the exact minimum or maximum.
       if (uiScrollBar.value < 0.02f)
       {
           curBet = minBet;
       }
       else if (uiScrollBar.value > 0.98f)
       {
           curBet = maxBet;
       }
       else
       {
           // Rounds down to a whole step above the minimum. Example: with a range of 100 to 2000
           // and a bar value of 0.5, 1900*0.5 is 950, then 950/100*100 is 900, and 900+100 gives
           // 1000.
           curBet = minBet + ((int)((maxBet - minBet) * uiScrollBar.value) / addNum * addNum);
       }

       // Passes false so the bar is not pushed to the rounded position while the user drags it.
       UpdateBetState(false);
   }

   //----------------------------------------
   private void AcceptGame()
   {
       int hasStorage = 0;

       // check if have enough money
       switch (priceType)
       {
           case PriceType.Gem:
               {
                   hasStorage = GameDataSave.Gem;

                   if (hasStorage < curBet)
                   {
                       // Returns without deducting anything or sending a message, so the bet
                       // screen stays open.
                       uiPlaying.CommonButtonClicked(UICommonButtons.GemAdd);

                       return;
                   }
                   GameDataSave.AddGem(-curBet);
               } break;

           case PriceType.Gold:
               {
                   hasStorage = GameDataSave.Gold;

                   if (hasStorage < curBet)
                   {
                       uiPlaying.CommonButtonClicked(UICommonButtons.GoldAdd);

                       return;
                   }
                   GameDataSave.AddGold(-curBet);
               } break;
       }
       // Stored only after payment. The insurance screen charges half of this value, and the
       // results screen shows it.
       TwentyOneCtrl.BetNumber = curBet;

       //Update message
       UI_Manage.GetInstance().uiCommon.uiBackMoneyBlood.UpdateMoney();

       MessageDispatcher.Instance.DispatchMsg(-1, GameCtrl.GetInstance().m_pCtrlPlayer.ID(), FSMMessageType.MyCtrl_TwentyOneFinishBet);
   }

   //----------------------------------------

   public PriceType GetBetType()
   {
       return priceType;
   }

   private void UpdateBetState(bool changeScrollBar)
   {
       switch (priceType)
       {
           case PriceType.Gem:
               {
                   sBetType.spriteName = MyString.CommonGemName;
               }
               break;

           case PriceType.Gold:
               {
                   sBetType.spriteName = MyString.CommonGoldName;
               } break;
       }

       lBetNum.text = curBet.ToString();

       if (changeScrollBar)
       {
           // Must be set before the bar value is written below.
           ShouldChangeBar = false;

           if (curBet == minBet)
           {
               uiScrollBar.value = 0.0f;
           }
           else if (curBet == maxBet)
           {
               uiScrollBar.value = 1.0f;
           }
           else
           {
               // Example: with a range of 100 to 2000, a stake of 1000 gives 900/1900, about 0.47.
               uiScrollBar.value = (curBet - minBet) / (float)(maxBet - minBet);
           }
       }
   }

}
