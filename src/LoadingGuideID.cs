/// <summary>
/// Ids of the three loading guides: lane change, air tricks, boost.
/// </summary>
public enum LoadingGuideID
{
	CHANGE_LANE,
	AIR_TRICKS,
	BOOST,
}
