/// <summary>
/// The tags of the cutter outlines, one for each of the eight characters' shapes.
/// </summary>
public enum TagToCheck
{
	Circle,
	Square,
	Triangle,
	Rectangle,
	Star,
	Heart,
	Oval,
	Diamond
}
