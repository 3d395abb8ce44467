/// <summary>
/// Names the three minigames; SelectedButton names the confirm box answers.
/// </summary>
public enum MiniGameType
{
    QuickDraw,
    ShootPractice,
    TwentyOne,
}

// 确认框的两个按钮
public enum SelectedButton
{
    Yes,
    No,
}
