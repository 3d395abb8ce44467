/*
 * Shows one reward slot. It activates the whole item, picks the icon from the drop type and prints
 * the count with an x prefix, so 5 becomes x5.
 */
using UnityEngine;

public class UI_MissionRewardItem : MonoBehaviour {
  public UISprite spriteReward;
  public UILabel labelRewardNum;

  public void Show(DropGoodsType goodType, int Num) {
    Debug.Log("+++ UI_MissionRewardItem.Show()");
    this.gameObject.SetActiveRecursively(true);
    this.spriteReward.spriteName = MyString.GetDropItemUIName(goodType);
    this.labelRewardNum.text = "x" + Num.ToString();
  }

  public void Hide() {
    this.gameObject.SetActiveRecursively(false);
  }
}
