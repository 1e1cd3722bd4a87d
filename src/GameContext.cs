/// <summary>
/// State shared by the game's screens for the current run, and the shop's notice texts.
/// </summary>
public class GameContext
{
    public static bool playerDie = false;
    public static bool isShowDialog = false;
    public static bool isPause = false;
    // Set by the map editor's ViewMap: MainGame then draws UserLevelMap.userMap instead of a level file.
    public static bool userMap = false;
    public static bool gameOver = false;
    public static bool gameWin = false;
    public static bool isRemoteBomb = false;
    public static bool isShield = false;

    public static int NUMBER_LIVES_PLAYER = 3;
    public static int typeItemShopSelect = 0;
    public static int numberInitBom = 1;
    // Bomb strength: how many tiles the flames reach in each direction.
    public static int typeBomPlayer = 1;
    public static float speedPlayer = 2f;
    public static float maxSpeedPlayer = 3f;

    public static string notifiMaxLife = "Your lives are full";
    public static string notifiBonusBom = "Bomb +1";
    public static string notifiMaxItemBuy = "You have the most of this item";
    public static string notifiNotEnoughMoney = "Not enough coins";
    public static string notifiDrinkStrengh = "Bomb strength +1";
    public static string notifiBonusSpeed = "Speed up";
    public static string notifiShield = "Shield on";
    public static string notifiBonusLives = "Life +1";
    public static string notifiExtraTime = "Time +60 s";
    public static string notifiRemoteBomb = "Remote bomb on";
}
