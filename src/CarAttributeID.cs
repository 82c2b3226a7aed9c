/// <summary>
/// Car attribute ids; InfoCar shows value i in row Attributes/i.
/// </summary>
public enum CarAttributeID
{
	POWER,
	WEIGHT,
	SPEED,
	NITRO,
	HANDLING,
}
