/*
 * Holds input flags and touch positions that UI code sets and game logic reads, all static;
 * reading does not clear a flag, and only Reset puts every field back to false or zero.
 */
using UnityEngine;

/// <summary>
/// UI 收到的输入，留给游戏逻辑去读。
/// </summary>
public static class InputPool
{
    public static bool HasTouchedScreen;     // 决斗时点了屏幕
    public static bool buttonShootClicked;   // 射击练习时按了射击
    // 摇杆
    public static bool IsTouchRockBegin;
    public static bool IsTouchingRock;
    public static bool isTouchRockEnd;
    public static Vector2 RockPreTouchingPos;
    public static Vector2 RockTouchingPos;

    public static void Reset()
    {
        HasTouchedScreen = false;
        buttonShootClicked = false;
        IsTouchRockBegin = false;
        IsTouchingRock = false;
        isTouchRockEnd = false;
        RockPreTouchingPos = Vector2.zero;
        RockTouchingPos = Vector2.zero;
    }
}
