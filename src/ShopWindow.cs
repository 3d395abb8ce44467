// 商店的分页
public enum ShopWindow
{
    Weapon,
}
