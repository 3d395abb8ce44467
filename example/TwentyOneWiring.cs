/// <summary>Twenty-one: the inspector wiring of the bet panel's scroll bar, and the double's cost
/// label and icon inside the doubleCost object that the action panel hides with the double button.</summary>
public static class TwentyOneWiring
{
    public static void Wire()
    {
        Builder.Wiring[typeof(UI_TwentyOneBet)] = c =>
        {
            UI_TwentyOneBet bet = (UI_TwentyOneBet)c;
            bet.uiScrollBar.onChange = bet.OnValueChange;
        };
        Builder.Wiring[typeof(UI_TwentyOnePlaying_HSD)] = c =>
        {
            UI_TwentyOnePlaying_HSD hsd = (UI_TwentyOnePlaying_HSD)c;
            hsd.lCost.transform.parent = hsd.doubleCost.transform;
            hsd.sCostType.transform.parent = hsd.doubleCost.transform;
        };
    }
}
