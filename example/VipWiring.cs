/// <summary>
/// The VIP window in the game scene: its creator beside the UI root's, and the labels laid out under
/// the parts the window shows and hides as the prefab holds them.
/// </summary>
public static class VipWiring
{
    public static void Wire()
    {
        if (!Scenes.GameParts.Contains("UI_VipWindow_Creator")) Scenes.GameParts.Add("UI_VipWindow_Creator");
        Builder.Wiring[typeof(UI_VipWindow)] = c =>
        {
            UI_VipWindow w = (UI_VipWindow)c;
            w.lNextLevel.transform.parent = w.objectNextLevel.transform;
            w.lNextLevelDescribe.transform.parent = w.objectNextLevelDescribe.transform;
            w.sProgress.transform.parent = w.objectProgress.transform;
            w.lProgress.transform.parent = w.objectProgress.transform;
            w.sBtGift.transform.parent = w.btGift.transform;
            // the gift popup is saved hidden: only the window's gift button opens it
            w.uiShopVipGet.gameObject.SetActiveRecursively(false);
        };
    }
}
