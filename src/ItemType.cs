/// <summary>
/// Item kinds: a whole car, a car fragment, or a currency.
/// </summary>
public enum ItemType
{
	Car,
	CarFragment,
	Currency,
}
