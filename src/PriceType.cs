// 价格的货币种类
public enum PriceType
{
    Gem,
    Gold,
    Null,
}
