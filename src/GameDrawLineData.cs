/// <summary>
/// The draw-line game's coins, banked by UIEvents when the player leaves.
/// </summary>
public static class GameDrawLineData {
    public static int Current_Coin;
}
