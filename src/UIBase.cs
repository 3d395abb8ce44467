/// <summary>
/// 每个窗口和它的创建器都实现的接口：按钮的开关。Show/Hide 的参数各不相同，不在这里。
/// </summary>
public interface UIBase
{
    void EnableButtons();
    void DisableButtons();
}
