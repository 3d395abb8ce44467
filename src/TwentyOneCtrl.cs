/*
 * Runs one blackjack hand as static state shared by MyCtrlPlayer and the UI. Deal builds, shuffles
 * and deals, then BuyInsurance, PlayerHit and DealerPlay follow the player's choices, and Settle
 * decides the result and the payout. Only Reset writes BetNumber here, so the caller must store
 * the stake before Settle. Deal must run before any card query, since the card lists start empty.
 * The point getters give the UI both ace totals and hide the dealer's hole card until it is shown.
 */
using System.Collections.Generic;
using UnityEngine;

// 一手牌的结果
public enum TwentyOneVSresult
{
    PlayerBlackJack,
    DealerBust,
    PlayerWin,
    DealerBlackJack_NoIns,
    DealerBlackJack_BuyedIns,
    PlayerBust,
    DealerWin,
    NoBodyWin,
}

/// <summary>
/// 21 点的一手牌：每手用一副新洗的牌，玩家和庄家各发两张，庄家第二张扣着，玩家做完才翻开；
/// 庄家要牌到 17 点为止。黑杰克赔 3 比 2，保险花一半赌注、庄家黑杰克时赔 2 比 1，平局退回赌注。
/// 牌只记点数：A 是 1，J、Q、K 是 11、12、13（算 10 点）。
/// </summary>
public static class TwentyOneCtrl
{
    public static int BetNumber = 0;            // 这一手的赌注，加倍后是两倍
    public static int WinNumber = 0;            // 结算时给玩家的总数：退回的赌注加赢的
    public static bool dealerShowCards = false; // 庄家的暗牌翻开了没有

    private static List<int> deck = new List<int>();
    private static List<int> playerCards = new List<int>();
    private static List<int> dealerCards = new List<int>();
    private static int insuranceNumber = 0;
    private static TwentyOneVSresult vsResult = TwentyOneVSresult.NoBodyWin;

    public static void Reset()
    {
        BetNumber = 0;
        WinNumber = 0;
        dealerShowCards = false;
        deck.Clear();
        playerCards.Clear();
        dealerCards.Clear();
        insuranceNumber = 0;
        vsResult = TwentyOneVSresult.NoBodyWin;
        // 结算界面数着的局数（每 4 局一次广告）也从头数
        UI_TwentyOneGameOver.TwentyOnFinishedTimesForAds = 0;
    }

    // 新的一手：洗好一副牌，玩家、庄家、玩家、庄家（扣着）
    public static void Deal()
    {
        deck.Clear();
        // Four runs of 1 to 13, one per suit: i % 13 + 1 maps 0 to 1 (ace), 12 to 13 (king) and 13
        // back to 1.
        for (int i = 0; i < 52; i++)
        {
            deck.Add(i % 13 + 1);
        }
        for (int i = deck.Count - 1; i > 0; i--)
        {
            // A Fisher–Yates shuffle. Unity's integer Random.Range excludes its max, so i + 1 lets
            // a card stay where it is.
            int j = Random.Range(0, i + 1);
            int card = deck[i];
            deck[i] = deck[j];
            deck[j] = card;
        }

        playerCards.Clear();
        dealerCards.Clear();
        dealerShowCards = false;
        insuranceNumber = 0;
        // WinNumber is cleared for each hand, while BetNumber stays as the caller set it.
        WinNumber = 0;

        DrawCard(playerCards, "player");
        DrawCard(dealerCards, "dealer");
        DrawCard(playerCards, "player");
        // A null name logs the hole card without its value, and ShowDealerCards reveals it later.
        DrawCard(dealerCards, null);
    }

    public static bool DealerShowsAce()
    {
        // Index 0 is the face-up card. On an empty list before Deal this throws.
        return dealerCards[0] == 1;
    }

    // 保险是赌注的一半，界面已经扣过了
    public static void BuyInsurance()
    {
        // Integer half, so a bet of 25 insures 12.
        insuranceNumber = BetNumber / 2;
    }

    public static bool PlayerHasBlackjack()
    {
        return IsBlackjack(playerCards);
    }

    public static bool DealerHasBlackjack()
    {
        return IsBlackjack(dealerCards);
    }

    public static void PlayerHit()
    {
        DrawCard(playerCards, "player");
    }

    public static int GetPlayerBestPoints()
    {
        return BestPoints(playerCards);
    }

    // 玩家停牌：翻开暗牌，庄家要牌到 17 点
    public static void DealerPlay()
    {
        ShowDealerCards();
        // Uses best points, so a soft 17 stands: ace + 6 counts 17, while ace + 5 (16) draws
        // again.
        while (BestPoints(dealerCards) < 17)
        {
            DrawCard(dealerCards, "dealer");
        }
    }

    // 一手结束：翻开暗牌，定输赢和给玩家的数目
    public static void Settle()
    {
        ShowDealerCards();

        int player = BestPoints(playerCards);
        int dealer = BestPoints(dealerCards);
        bool playerBJ = IsBlackjack(playerCards);
        bool dealerBJ = IsBlackjack(dealerCards);

        // Order matters: blackjacks come before busts, and a player bust comes before a dealer
        // bust, so a player who busts loses even if the dealer busts too.
        if (playerBJ && dealerBJ)
        {
            vsResult = TwentyOneVSresult.NoBodyWin;
        }
        else if (dealerBJ)
        {
            vsResult = insuranceNumber > 0 ? TwentyOneVSresult.DealerBlackJack_BuyedIns : TwentyOneVSresult.DealerBlackJack_NoIns;
        }
        else if (playerBJ)
        {
            vsResult = TwentyOneVSresult.PlayerBlackJack;
        }
        else if (player > 21)
        {
            vsResult = TwentyOneVSresult.PlayerBust;
        }
        else if (dealer > 21)
        {
            vsResult = TwentyOneVSresult.DealerBust;
        }
        else if (player > dealer)
        {
            vsResult = TwentyOneVSresult.PlayerWin;
        }
        else if (player < dealer)
        {
            vsResult = TwentyOneVSresult.DealerWin;
        }
        else
        {
            vsResult = TwentyOneVSresult.NoBodyWin;
        }

        switch (vsResult)
        {
            case TwentyOneVSresult.PlayerBlackJack:
                // A bet of 10 gives 10 + 30/2 = 25. Integer division drops halves, so a bet of 5
                // gives 5 + 7 = 12.
                WinNumber = BetNumber + BetNumber * 3 / 2;
                break;
            case TwentyOneVSresult.DealerBust:
            case TwentyOneVSresult.PlayerWin:
                WinNumber = BetNumber * 2;
                break;
            case TwentyOneVSresult.NoBodyWin:
                WinNumber = BetNumber;
                break;
            default:
                WinNumber = 0;
                break;
        }
        // 庄家黑杰克时保险赔 2 比 1，连本退回
        if (dealerBJ)
        {
            // Insurance of 5 adds 15, which is the 5 back plus 10 at 2 to 1. Without a dealer
            // blackjack nothing is added for it.
            WinNumber += insuranceNumber * 3;
        }

        Debug.Log("twenty-one: player " + player + ", dealer " + dealer + ": " + vsResult + ", pays " + WinNumber);
    }

    public static TwentyOneVSresult GetTwentyOneVSresult()
    {
        return vsResult;
    }

    /// <summary>
    /// normal counts every ace as 1, ace counts one ace as 11; true when an ace is held.
    /// </summary>
    public static bool GetPlayerPokerPoints(ref int normal, ref int ace)
    {
        return GetPoints(playerCards, playerCards.Count, ref normal, ref ace);
    }

    // 暗牌没翻开时只算明牌
    public static bool GetDealerPokerPoints(ref int normal, ref int ace)
    {
        return GetPoints(dealerCards, dealerShowCards ? dealerCards.Count : 1, ref normal, ref ace);
    }

    //----------------------------------------

    private static bool GetPoints(List<int> cards, int count, ref int normal, ref int ace)
    {
        bool hasAce = false;
        normal = 0;
        for (int i = 0; i < count; i++)
        {
            // Face cards count 10 and each ace counts 1 in normal.
            normal += Mathf.Min(cards[i], 10);
            hasAce |= cards[i] == 1;
        }
        // Two aces at 11 would already make 22, so only one can ever be 11 and adding 10 once is
        // enough: A+A+9 gives normal 11 and ace 21.
        ace = hasAce ? normal + 10 : normal;
        return hasAce;
    }

    // A 当 11 爆了就当 1
    private static int BestPoints(List<int> cards)
    {
        int normal = 0;
        int ace = 0;
        GetPoints(cards, cards.Count, ref normal, ref ace);
        // A+K+5 gives normal 16 and ace 26; 26 is over 21, so 16 is returned.
        return ace > 21 ? normal : ace;
    }

    private static bool IsBlackjack(List<int> cards)
    {
        // Only a two-card 21 counts, so 7+7+7 is a plain 21.
        return cards.Count == 2 && BestPoints(cards) == 21;
    }

    // who 为 null 时这张牌扣着
    private static void DrawCard(List<int> cards, string who)
    {
        // Takes the last card of the shuffled list and removes it from the deck.
        int card = deck[deck.Count - 1];
        deck.RemoveAt(deck.Count - 1);
        cards.Add(card);
        Debug.Log(who == null ? "twenty-one: dealer gets a card face down" : "twenty-one: " + who + " gets " + CardName(card));
    }

    private static void ShowDealerCards()
    {
        // DealerPlay and Settle both call this, and the guard reveals and logs the hole card only
        // once.
        if (!dealerShowCards)
        {
            dealerShowCards = true;
            Debug.Log("twenty-one: dealer shows " + CardName(dealerCards[1]));
        }
    }

    private static string CardName(int card)
    {
        switch (card)
        {
            case 1: return "A";
            case 11: return "J";
            case 12: return "Q";
            case 13: return "K";
        }
        // Number cards 2 to 10 print as their value.
        return card.ToString();
    }
}
