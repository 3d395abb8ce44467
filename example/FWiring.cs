/// <summary>Area F (twenty-one): the inspector wiring of the bet panel's scroll bar.</summary>
public static class FWiring
{
    public static void Wire()
    {
        Builder.Wiring[typeof(UI_TwentyOneBet)] = c =>
        {
            UI_TwentyOneBet bet = (UI_TwentyOneBet)c;
            bet.uiScrollBar.onChange = bet.OnValueChange;
        };
    }
}
