/// <summary>
/// The shop's item numbers, as GameContext.typeItemShopSelect holds them.
/// </summary>
public enum ItemShop
{
    TYPE_SPEED_UP = 1,
    TYPE_REMOTE_BOMB = 2,
    TYPE_BOM_UP = 3,
    TYPE_DRINK = 5,
    TIME_PROTECT_PLAYER = 10
}
