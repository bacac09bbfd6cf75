/// <summary>
/// The kinds of object that score and that achievements count.
/// </summary>
public enum ScoringObjectType {
	SnowGoat,
	Palm,
	Crate,
	Bottle,
	Seashell,
	Flower,
	Car,
	Torch,
}
