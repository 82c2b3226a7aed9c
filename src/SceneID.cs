/// <summary>
/// Six scene identifiers numbered 0 to 5; the trailing Count equals 6, their number.
/// </summary>
public enum SceneID
{
	SCENE1,
	SCENE2,
	SCENE3,
	SCENE4,
	SCENE5,
	SCENE6,

	Count,
}
