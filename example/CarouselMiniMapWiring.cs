using UnityEngine;

/// <summary>
/// The game scene's HUD weapon carousel (five slots on a list inside a clipped, scrolling
/// panel) and the minimap (map and icon controllers, a hint prefab per hint type).
/// </summary>
public static class CarouselMiniMapWiring
{
    static readonly string[] Hints = { "MissionMainPos", "MissionBranchPos", "EnemyPos", "DropItemPos", "ArrivePos",
        "ShootPractice", "Dart", "QuickDraw", "TwentyOne", "RideHorse" };

    public static void Wire()
    {
        // Carousel: HUD / uiScrollPanel (UIPanel, UIScrollView) / uiWeaponList (the list, its wrap and
        // centring) / weaponList0..4 (slot, sprite and button on one object), laid out left to right.
        Builder.ListSizes["UI_PlayingUI_WeaponList.weaponList"] = 5;
        foreach (string f in new[] { "uiWrapConent", "uiCenterOnChild", "uiScrollView" })
            Builder.Values["UI_PlayingUI_WeaponList." + f] = () => null;
        Builder.Values["UI_PlayingUI_WeaponItem.uiSprite"] = () => null;
        Builder.Values["UI_PlayingUI_WeaponItem.MyOnclick"] = () => null;
        Builder.Wiring[typeof(UI_PlayingUI_WeaponItem)] = c =>
        {
            UI_PlayingUI_WeaponItem item = (UI_PlayingUI_WeaponItem)c;
            item.uiSprite = item.gameObject.AddComponent<UISprite>();
            item.MyOnclick = item.gameObject.AddComponent<UIButton>();
        };
        Builder.Wiring[typeof(UI_PlayingUI_WeaponList)] = c =>
        {
            UI_PlayingUI_WeaponList list = (UI_PlayingUI_WeaponList)c;
            Transform hud = list.transform.parent;
            Transform panel = list.uiScrollPanel.transform;
            panel.parent = hud;
            list.uiPlayingWeaponCtrl.transform.parent = hud;
            list.transform.parent = panel;
            list.uiScrollView = panel.gameObject.AddComponent<UIScrollView>();
            list.uiWrapConent = list.gameObject.AddComponent<UIWrapContentMy>();
            list.uiCenterOnChild = list.gameObject.AddComponent<UICenterOnChild>();
            for (int i = 0; i < list.weaponList.Count; i++)
                list.weaponList[i].transform.localPosition = new Vector3(i * list.uiWrapConent.itemSize, 0, 0);
        };

        // Minimap: the map and the icons, each on an object under the UI root; the icons reach 50 out.
        foreach (string hint in Hints)
        {
            string name = hint + "Hints";
            Builder.Values["UI_MiniMap_IconCtrl." + name + "Prefab"] = () => Builder.Prefab(typeof(UI_MiniMap_Icon), name);
        }
        // the icons measure from the player the map controller (their sibling) was given
        Builder.Values["UI_MiniMap_IconCtrl.uiMapCtrl"] = () => null;
        Builder.Wiring[typeof(UI_MiniMap_IconCtrl)] = c =>
        {
            UI_MiniMap_IconCtrl icons = (UI_MiniMap_IconCtrl)c;
            icons.localRadius.localPosition = new Vector3(50, 0, 0);
            icons.uiMapCtrl = icons.transform.parent.gameObject.GetComponentsInChildren<UI_MiniMap_MapCtrl>()[0];
        };
        foreach (string part in new[] { "UI_MiniMap_MapCtrl", "UI_MiniMap_IconCtrl" })
            if (!Scenes.GameParts.Contains(part)) Scenes.GameParts.Add(part);
    }
}
