/// <summary>
/// Currency ids; saves store them as ints, so order matters.
/// </summary>
public enum CurrencyID
{
	COIN,
	GEM,
	MONEY,
	POWER,
	CUP,
}
