/// <summary>
/// Four item quality grades, declared from common up to legendary.
/// </summary>
public enum ItemQualityID
{
	COMMON,
	RARE,
	EPIC,
	LEGENDARY,
}
