/// <summary>
/// Adds one coin to the player's total and records the deposit, without the base buff's timers,
/// icon or events.
/// </summary>
public class CoinBuff : Buff
{
    public override void Apply(Hero hero)
    {
        WalletHelper.FormOperation("Deposite", 1, "Coins", "CoinsPurchase", string.Empty, string.Empty, string.Empty, "Success", string.Empty);
        PlayerData.coinsTotal += 1;
    }
}
