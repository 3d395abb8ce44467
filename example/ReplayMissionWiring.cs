/// <summary>
/// The replay-mission list: its item prefab, the item list empty at first, and the scroll view
/// as the prefab holds it: a vertical view 250 high on the scroll view's own panel, the grid inside it
/// with items one under another, 100 apart.
/// </summary>
public static class ReplayMissionWiring
{
    public static void Wire()
    {
        Builder.Values["UI_ReplayMission.ItemPrefab"] = () => Builder.Prefab(typeof(UI_ReplayMission_Item), "ItemPrefab");
        Builder.ListSizes["UI_ReplayMission.replayMissionItem"] = 0;
        Builder.Wiring[typeof(UI_ReplayMission)] = c =>
        {
            UI_ReplayMission w = (UI_ReplayMission)c;
            UIPanel panel = w.uiScrollView.gameObject.AddComponent<UIPanel>();
            panel.width = 500f;
            panel.height = 250f;
            w.uiScrollView.movement = UIScrollView.Movement.Vertical;
            w.uiGrid.transform.parent = w.uiScrollView.transform;
            w.uiGrid.arrangement = UIGrid.Arrangement.Vertical;
            w.uiGrid.cellHeight = 100f;
        };
    }
}
