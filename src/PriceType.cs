// 价格的币种
public enum PriceType
{
    Gem,
    Gold,
    Null,
}
