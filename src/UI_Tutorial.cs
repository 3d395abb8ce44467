/*
 * Keeps the current tutorial step and shows a hint label unless the step is FinishedAll. In that
 * case the label is emptied and deactivated.
 */
using UnityEngine;

public enum TutorialStep
{
    FinishedAll,
    ClickSideMission,
    MissionFailedCloseGiveUp,
    MissionFailedBuyWeapon,
}

/// <summary>
/// 示教提示：记住当前步骤，步骤未完成时显示提示。
/// </summary>
public class UI_Tutorial : MonoBehaviour
{
    public UILabel lTutorial;

    /// <summary>
    /// Because of this start value, Awake hides the label.
    /// </summary>
    private TutorialStep curStep = TutorialStep.FinishedAll;

    void Awake()
    {
        SetTutorialShow(curStep);
    }

    public TutorialStep GetCurStep()
    {
        return curStep;
    }

    public void SetTutorialShow(TutorialStep step)
    {
        curStep = step;
        // The hint text is the step's enum name.
        lTutorial.text = step == TutorialStep.FinishedAll ? "" : step.ToString();
        lTutorial.gameObject.active = step != TutorialStep.FinishedAll;
    }
}
