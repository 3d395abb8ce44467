/*
 * Shows the gold and gem counts with their two add buttons, and separately shows the blood bar.
 * Both add buttons share one click handler, which forwards the button to whatever callback the
 * last ShowCoinGem supplied. HideCoinGem clears that callback, so clicks after hiding do nothing.
 */
using UnityEngine;

/// <summary>
/// 金币宝石条（带两个加号按钮）和血条。
/// </summary>
public class UI_BackMoneyBlood : MonoBehaviour
{
    public GameObject coinGem;
    public UILabel lGold;
    public UILabel lGem;
    public UIButton buttonGoldAdd;
    public UIButton buttonGemAdd;
    public UILabel lBlood;
    public UISprite sBlood;

    /// <summary>
    /// Null while the bar is hidden. ButtonOnClicked returns early on null.
    /// </summary>
    private UI_Common.CommonButtonCallBack callBack;

    void Start()
    {
        UIEventListener.Get(buttonGoldAdd.gameObject).onClick = ButtonOnClicked;
        UIEventListener.Get(buttonGemAdd.gameObject).onClick = ButtonOnClicked;
    }

    public void ShowCoinGem(UI_Common.CommonButtonCallBack callBack)
    {
        this.callBack = callBack;
        SetCoinGemActive(true);
        // The counts are refreshed on every show, so stale values from earlier saves are not
        // displayed.
        UpdateMoney();
    }

    public void HideCoinGem()
    {
        callBack = null;
        SetCoinGemActive(false);
    }

    private void SetCoinGemActive(bool active)
    {
        // Only the coin and gem parts are toggled, so the blood label and sprite keep their own
        // state.
        coinGem.SetActiveRecursively(active);
        lGold.gameObject.SetActiveRecursively(active);
        lGem.gameObject.SetActiveRecursively(active);
        buttonGoldAdd.gameObject.SetActiveRecursively(active);
        buttonGemAdd.gameObject.SetActiveRecursively(active);
    }

    public void UpdateMoney()
    {
        lGold.text = GameDataSave.Gold.ToString();
        lGem.text = GameDataSave.Gem.ToString();
    }

    public void UpdateBlood()
    {
        MyPlayerRealtimeData data = MyPlayerLoader.GetMyPlayerRealtimeData();
        lBlood.text = data.current_blood + "/" + data.max_blood;
        // The float cast avoids integer division. For example, 30/120 gives 0.25 instead of 0.
        sBlood.fillAmount = (float)data.current_blood / data.max_blood;
    }

    private void ButtonOnClicked(GameObject button)
    {
        if (callBack == null)
        {
            return;
        }
        if (button == buttonGoldAdd.gameObject)
        {
            callBack(UICommonButtons.GoldAdd);
        }
        else if (button == buttonGemAdd.gameObject)
        {
            callBack(UICommonButtons.GemAdd);
        }
    }
}
