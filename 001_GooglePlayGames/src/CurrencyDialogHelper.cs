/// <summary>
/// Hands the pack to suggest and the missing amount over to the not-enough-currency dialog.
/// </summary>
public static class CurrencyDialogHelper
{
	public static ShopItemBase shopItem;
	public static int difference;
}
