/// <summary>
/// A gold and cash pair: the player's balance or one purchase.
/// </summary>
public class Resource {
    public int gold;
    public int cash;
}
