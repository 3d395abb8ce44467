/// <summary>
/// 价格用的货币。
/// </summary>
public enum PriceType
{
    Gem,
    Gold,
    Null,
}
