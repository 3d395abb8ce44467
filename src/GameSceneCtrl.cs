/// <summary>
/// Stores the current scene and its use in static fields, which outlive scene loads; GameCtrl.Quit
/// sets both just before loading. The initial values equal what Reset sets.
/// </summary>
public enum GameScenes
{
    Bar,
    Canyon,
    Mine,
    NoviceVillage,
}

public enum SceneState
{
    ForUI,
    ForFighting,
}

/// <summary>
/// 记住当前场景和它的用途（界面或战斗）。
/// </summary>
public static class GameSceneCtrl
{
    private static GameScenes currentScene = GameScenes.NoviceVillage;
    private static SceneState currentSceneState = SceneState.ForFighting;

    public static GameScenes GetCurrentScene()
    {
        return currentScene;
    }

    public static SceneState GetCurrentSceneState()
    {
        return currentSceneState;
    }

    public static void SetCurrentScene(GameScenes scene, SceneState state)
    {
        currentScene = scene;
        currentSceneState = state;
    }

    // 新的一局：回到起始场景
    public static void Reset()
    {
        SetCurrentScene(GameScenes.NoviceVillage, SceneState.ForFighting);
    }
}
