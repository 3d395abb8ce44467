/// <summary>
/// The shooting-practice prefab: the headshot hint shows its own words (PlayAppearAni(float)), which
/// the prefab's label holds.
/// </summary>
public static class ShootPracticeWiring
{
    public static void Wire()
    {
        Builder.Wiring[typeof(UI_ShootPractice)] = c => ((UI_ShootPractice)c).uiHeadshot.lWords.text = "Headshot";
    }
}
