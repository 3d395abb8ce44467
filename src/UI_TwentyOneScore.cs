/*
 * Shows the player's and the dealer's hand totals during and after a round of twenty-one.
 * UpdateScore asks TwentyOneCtrl for each hand's totals with an ace counted low and high. While
 * the round is on, both totals are shown when an ace is present; after it, one best total is shown
 * for each side.
 */
using UnityEngine;

public class UI_TwentyOneScore : MonoBehaviour
{
    private UI_TwentyOnePlaying uiPlaying;

    public UILabel lPlayerScore;
    public UILabel lDealerScore;

    public void Show(UI_TwentyOnePlaying _uiPlaying)
    {
        uiPlaying = _uiPlaying;

        gameObject.SetActiveRecursively(true);

        EnableButtons();

        UpdateScore(false);
    }

    public void Hide(object param)
    {
        gameObject.SetActiveRecursively(false);
    }

    public void EnableButtons()
    {

    }

    public void DisableButtons()
    {

    }

    // 界面播放的音效、和功能区的区分开
    private void ButtonOnClicked(GameObject button)
    {

    }

    public void UpdateScore(bool Finish)
    {
        bool ace = false;
        int normalScore = 0;
        int aceScore = 0;

        // The returned flag says the hand holds an ace. normalScore and aceScore are filled
        // through ref and reused for the dealer below, so the player's text or total is taken
        // first.
        ace = TwentyOneCtrl.GetPlayerPokerPoints(ref normalScore, ref aceScore);
        if (!Finish)
        {
            if (ace)
            {
                lPlayerScore.text = normalScore.ToString() + " / " + aceScore.ToString();
            }
            else
            {
                lPlayerScore.text = normalScore.ToString();
            }

            ace = TwentyOneCtrl.GetDealerPokerPoints(ref normalScore, ref aceScore);
            if (TwentyOneCtrl.dealerShowCards)
            {
                if (ace)
                {
                    lDealerScore.text = normalScore.ToString() + " / " + aceScore.ToString();
                }
                else
                {
                    lDealerScore.text = normalScore.ToString();
                }
            }
            else
            {
                if (ace)
                {
                    // While the dealer's card is hidden, the "?+" prefix marks the total as
                    // partial, for example "?+10", or "?+3 / ?+13" with an ace.
                    lDealerScore.text = "?+" + normalScore.ToString() + " / ?+" + aceScore.ToString();
                }
                else
                {
                    lDealerScore.text = "?+" + normalScore.ToString();
                }
            }
        }
        else
        {
            // Keeps the high-ace total unless it passes 21: totals of 7 and 17 give 17, and totals
            // of 12 and 22 give 12.
            int pScore = aceScore > 21 ? normalScore : aceScore;

            // 显示胜利者得分最以后的得分
            ace = TwentyOneCtrl.GetDealerPokerPoints(ref normalScore, ref aceScore);
            int dScore = aceScore > 21 ? normalScore : aceScore;

            lPlayerScore.text = pScore.ToString();
            lDealerScore.text = dScore.ToString();
        }
    }
}
