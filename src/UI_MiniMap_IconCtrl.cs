/*
 * Keeps a pool of minimap icons in two lists: icons placed on the map and icons that were removed
 * and can be reused. GenerateMiniMapHints takes a pooled icon of the requested type, or
 * instantiates one from the matching prefab, then parents it here and passes it the parameters.
 * The DestroyHint variants, DestroyMissionHint and DestroyAllHints hide icons and move them back
 * to the pool. Show and Hide change visibility without moving icons between the lists.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_MiniMap_IconCtrl : MonoBehaviour
{
    public Transform localRadius;
    public UI_MiniMap_MapCtrl uiMapCtrl;
    public GameObject PrefabParents;

    public GameObject MissionMainPosHintsPrefab;
    public GameObject MissionBranchPosHintsPrefab;
    public GameObject EnemyPosHintsPrefab;
    public GameObject DropItemPosHintsPrefab;
    public GameObject ArrivePosHintsPrefab;
    public GameObject ShootPracticeHintsPrefab;
    public GameObject DartHintsPrefab;
    public GameObject QuickDrawHintsPrefab;
    public GameObject TwentyOneHintsPrefab;
    public GameObject RideHorseHintsPrefab;

    /// <summary>
    /// Icons currently on the minimap; every lookup by type, target or ID and every visibility
    /// toggle searches only this list.
    /// </summary>
    private List<UI_MiniMap_Icon> usedHints = new List<UI_MiniMap_Icon>();
    /// <summary>
    /// Hidden icons kept for reuse; GetHintsObject takes from here before instantiating, so icons
    /// move between the two lists instead of being destroyed.
    /// </summary>
    private List<UI_MiniMap_Icon> unusedHints = new List<UI_MiniMap_Icon>();

    /// <summary>
    /// Deactivates PrefabParents with all its children and each pooled icon, then either activates
    /// every placed icon or, when ShowIcons is false, deactivates this whole object. The tutorial
    /// check runs last, so until the tutorial has been played it switches the first main-mission
    /// icon with a null follow target off again.
    /// </summary>
    public void Show(MiniMapUIParam miniParam)
    {
        PrefabParents.SetActiveRecursively(false);
        for (int i = 0; i < unusedHints.Count; i++)
        {
            unusedHints[i].SetActive(false);
        }
        if (miniParam.ShowIcons)
        {
            for (int i = 0; i < usedHints.Count; i++)
            {
                usedHints[i].SetActive(true);
            }
        }
        else
            gameObject.SetActiveRecursively(false);
        //如果未完成新手教学-> 主线隐藏
        if (!GameDataSave.HasPlayedTutorial)
            SetHintsActive(MiniMapHintsType.MissionMainPos, null, false);
    }

    /// <summary>
    /// Hides placed icons but leaves them in usedHints, so DestroyHint and SetHintsActive can still
    /// find them; DestroyAllHints is the call that also returns them to the pool.
    /// </summary>
    public void Hide()
    {
        for (int i = 0; i < usedHints.Count; i++)
        {
            usedHints[i].Hide();
        }
    }

    /// <summary>
    /// The icon is deactivated and listed before its Show runs, so it stays hidden unless its own
    /// Show or a later Show or SetHintsActive call here turns it on.
    /// </summary>
    public void GenerateMiniMapHints(MiniMapHintsParam param)
    {
        UI_MiniMap_Icon usedHint = GetHintsObject(param.hintsType);
        usedHint.SetActive(false);
        usedHints.Add(usedHint);
        usedHint.transform.parent = transform;
        // Local position and scale are reset after reparenting, so a reused icon drops its last
        // placement and a new one drops the prefab's world position.
        usedHint.transform.localPosition = Vector3.zero;
        usedHint.transform.localScale = Vector3.one;
        usedHint.Show(this, param);
    }

    /// <summary>
    /// Returns the first pooled icon whose hintsType matches and removes it from unusedHints. Only
    /// when none matches is a new icon instantiated from that type's prefab. A type with no case
    /// returns null.
    /// </summary>
    private UI_MiniMap_Icon GetHintsObject(MiniMapHintsType hintType)
    {
        for (int i = 0; i < unusedHints.Count; i++)
        {
            if (unusedHints[i].hintsType == hintType)
            {
                UI_MiniMap_Icon hintOri = unusedHints[i];
                unusedHints.RemoveAt(i);
                return hintOri;
            }
        }
        switch (hintType)
        {
            case MiniMapHintsType.EnemyPos:
                GameObject EnemyPosHintsObj = (GameObject)Instantiate(EnemyPosHintsPrefab, EnemyPosHintsPrefab.transform.position, EnemyPosHintsPrefab.transform.rotation);
                return EnemyPosHintsObj.GetComponent<UI_MiniMap_Icon>();
            case MiniMapHintsType.DropItem:
                GameObject DropItemPosHintsObj = (GameObject)Instantiate(DropItemPosHintsPrefab, DropItemPosHintsPrefab.transform.position, DropItemPosHintsPrefab.transform.rotation);
                return DropItemPosHintsObj.GetComponent<UI_MiniMap_Icon>();
            case MiniMapHintsType.MissionMainPos:
                GameObject MissionMainPosHintsObj = (GameObject)Instantiate(MissionMainPosHintsPrefab, MissionMainPosHintsPrefab.transform.position, MissionMainPosHintsPrefab.transform.rotation);
                return MissionMainPosHintsObj.GetComponent<UI_MiniMap_Icon>();
            case MiniMapHintsType.MissionBranchPos:
                GameObject MissionBranchPosHintsObj = (GameObject)Instantiate(MissionBranchPosHintsPrefab, MissionBranchPosHintsPrefab.transform.position, MissionBranchPosHintsPrefab.transform.rotation);
                return MissionBranchPosHintsObj.GetComponent<UI_MiniMap_Icon>();
            case MiniMapHintsType.ArrivePos:
                GameObject ArrivePosHintsObj = (GameObject)Instantiate(ArrivePosHintsPrefab, ArrivePosHintsPrefab.transform.position, ArrivePosHintsPrefab.transform.rotation);
                return ArrivePosHintsObj.GetComponent<UI_MiniMap_Icon>();
            case MiniMapHintsType.Dart:
                GameObject DartHintsObj = (GameObject)Instantiate(DartHintsPrefab, DartHintsPrefab.transform.position, DartHintsPrefab.transform.rotation);
                return DartHintsObj.GetComponent<UI_MiniMap_Icon>();
            case MiniMapHintsType.QuickDraw:
                GameObject QuickDrawHintsObj = (GameObject)Instantiate(QuickDrawHintsPrefab, QuickDrawHintsPrefab.transform.position, QuickDrawHintsPrefab.transform.rotation);
                return QuickDrawHintsObj.GetComponent<UI_MiniMap_Icon>();
            case MiniMapHintsType.RideHorse:
                GameObject RideHorseHintsObj = (GameObject)Instantiate(RideHorseHintsPrefab, RideHorseHintsPrefab.transform.position, RideHorseHintsPrefab.transform.rotation);
                return RideHorseHintsObj.GetComponent<UI_MiniMap_Icon>();
            case MiniMapHintsType.ShootPractice:
                GameObject ShootPracticeHintsObj = (GameObject)Instantiate(ShootPracticeHintsPrefab, ShootPracticeHintsPrefab.transform.position, ShootPracticeHintsPrefab.transform.rotation);
                return ShootPracticeHintsObj.GetComponent<UI_MiniMap_Icon>();
            case MiniMapHintsType.TwentyOne:
                GameObject TwentyOneHintsObj = (GameObject)Instantiate(TwentyOneHintsPrefab, TwentyOneHintsPrefab.transform.position, TwentyOneHintsPrefab.transform.rotation);
                return TwentyOneHintsObj.GetComponent<UI_MiniMap_Icon>();
            default:
                return null;
        }
    }


    /// <summary>
    /// Matches on both type and followTarget; a null target matches icons with no target. Without
    /// isClearAll it stops after the first match. With it, i steps back after RemoveAt so the
    /// element shifted into slot i is still tested: with [A,B,C] where A and B match, removing A at
    /// 0 sets i to -1, and the next pass tests B at 0.
    /// </summary>
    public void DestroyHint(MiniMapHintsType type, Transform target, bool isClearAll = false)
    {
        for (int i = 0; i < usedHints.Count; i++)
        {
            if (usedHints[i].hintsType == type && target == usedHints[i].followTarget)
            {
                usedHints[i].Hide();
                unusedHints.Add(usedHints[i]);
                usedHints.RemoveAt(i);
                if (!isClearAll)
                    break;
                i--;
            }
        }
    }

    public void DestroyHint(MiniMapHintsType type, int ID)
    {
        for (int i = 0; i < usedHints.Count; i++)
        {
            if (usedHints[i].hintsType == type && ID == usedHints[i].ID)
            {
                usedHints[i].Hide();
                unusedHints.Add(usedHints[i]);
                usedHints.RemoveAt(i);
                break;
            }
        }
    }

    /// <summary>
    /// Does nothing for non-mission types; otherwise it removes every placed icon of that type with
    /// this mission ID, stepping i back after each removal.
    /// </summary>
    public void DestroyMissionHint(MiniMapHintsType type, int missionID)
    {
        if (type == MiniMapHintsType.MissionMainPos || type == MiniMapHintsType.MissionBranchPos)
        {
            for (int i = 0; i < usedHints.Count; ++i)
            {
                if (usedHints[i].hintsType == type && usedHints[i].ID == missionID)
                {
                    usedHints[i].Hide();
                    unusedHints.Add(usedHints[i]);
                    usedHints.RemoveAt(i);
                    i--;
                }
            }
        }
    }

    /// <summary>
    /// True if any placed icon of a mission type has this ID; always false for other types.
    /// </summary>
    public bool ContainMissionHint(MiniMapHintsType type, int missionID)
    {
        if (type == MiniMapHintsType.MissionMainPos || type == MiniMapHintsType.MissionBranchPos)
        {
            for (int i = 0; i < usedHints.Count; ++i)
            {
                if (usedHints[i].hintsType == type && usedHints[i].ID == missionID)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Hides every placed icon, then moves the whole list into the pool in one step, leaving
    /// usedHints empty.
    /// </summary>
    public void DestroyAllHints()
    {
        for (int i = 0; i < usedHints.Count; i++)
        {
            usedHints[i].Hide();
        }
        unusedHints.AddRange(usedHints);
        usedHints.Clear();
    }

    /// <summary>
    /// Toggles only the first icon matching type and target and leaves it in usedHints.
    /// </summary>
    public void SetHintsActive(MiniMapHintsType type, Transform target, bool enable)
    {
        for (int i = 0; i < usedHints.Count; i++)
        {
            if (usedHints[i].hintsType == type && target == usedHints[i].followTarget)
            {
                usedHints[i].SetActive(enable);
                break;
            }
        }
    }

    /// <summary>
    /// Returns the live usedHints list, not a copy, so changes made by the caller alter this
    /// controller's bookkeeping.
    /// </summary>
    public List<UI_MiniMap_Icon> GetIconList()
    {
        return usedHints;
    }
}
