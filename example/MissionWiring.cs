using UnityEngine;

/// <summary>
/// The mission dialogs: the reward items and stars of the mission-relate prefab, and the parts
/// an inspector would have nested (a challenge's icon and text inside its row, each button row inside
/// its group) and the label texts it would hold.
/// </summary>
public static class MissionWiring
{
    public static void Wire()
    {
        Builder.ListSizes["UI_MissionAccept.rewardNormalItem"] = 3;
        Builder.ListSizes["UI_MissionAccept.rewardExtraItem"] = 2;
        Builder.ListSizes["UI_MissionSuccess.rewardNormalItem"] = 3;
        Builder.ListSizes["UI_MissionSuccess.rewardExtraItem"] = 2;
        Builder.ListSizes["UI_MissionSuccess.stars"] = 3;

        Builder.Wiring[typeof(UI_MissionAccept)] = c =>
        {
            UI_MissionAccept w = (UI_MissionAccept)c;
            Nest(w.ExtraDescibe1, w.labelExtra1);
            Nest(w.ExtraDescibe2, w.labelExtra2);
            w.lMissionAccepted.text = "Accepted";
        };
        Builder.Wiring[typeof(UI_MissionSuccess)] = c =>
        {
            UI_MissionSuccess w = (UI_MissionSuccess)c;
            Nest(w.ExtraDescibe1, w.spriteExtra1, w.labelExtra1);
            Nest(w.ExtraDescibe2, w.spriteExtra2, w.labelExtra2);
            Nest(w.objectOkReplay, w.buttonOK, w.buttonReplay);
            Nest(w.objectOk, w.buttonOK2);
        };
        Builder.Wiring[typeof(UI_MissionFailed)] = c =>
        {
            UI_MissionFailed w = (UI_MissionFailed)c;
            Nest(w.ExtraDescibe1, w.spriteExtra1, w.labelExtra1);
            Nest(w.ExtraDescibe2, w.spriteExtra2, w.labelExtra2);
            Nest(w.objectRetry, w.buttonRetry);
            Nest(w.objectCost, w.spriteCost, w.labelCost);
            Nest(w.objectFreeContinue, w.lFreeTimes);
            Nest(w.objectRetryContinue, w.buttonRetry2, w.buttonContinue, w.objectCost, w.objectFreeContinue, w.btUnityAds);
            Nest(w.btUnityAds, w.sUnityAds);
            // the continue's price: 5 gems (the first PriceType)
            w.spriteCost.spriteName = MyString.CommonGemName;
            w.labelCost.text = "5";
        };

        // UI_MissionFailed counts failures in a static field with no Reset of its own: a new run starts at 0
        UI_MissionFailed.MissionFailedTimesForAds = 0;
    }

    static void Nest(Object parent, params Object[] children)
    {
        Transform to = parent is GameObject ? ((GameObject)parent).transform : ((Component)parent).transform;
        foreach (Object child in children)
        {
            Transform t = child is GameObject ? ((GameObject)child).transform : ((Component)child).transform;
            t.parent = to;
        }
    }
}
