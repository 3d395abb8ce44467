using UnityEngine;

/// <summary>
/// The quick-draw windows as their prefab holds them: the "can shoot" mark is one sprite that follows
/// its target (UIFollowing on the sprite's own object); the scene gets a camera to map the target with.
/// </summary>
public static class QuickDrawWiring
{
    public static void Wire()
    {
        Builder.Values["UI_QuickDrawShooting.canShootFollow"] = () => null;
        Builder.Wiring[typeof(UI_QuickDrawShooting)] = c =>
        {
            UI_QuickDrawShooting shooting = (UI_QuickDrawShooting)c;
            shooting.canShootFollow = shooting.SpriteCanShoot.gameObject.AddComponent<UIFollowing>();
        };
        if (!Scenes.GameParts.Contains("Camera")) Scenes.GameParts.Add("Camera");
    }
}
