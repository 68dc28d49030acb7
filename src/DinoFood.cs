/// <summary>
/// What became of a food in Dino's FoodList: eaten (DestroyStart) or dropped past the mouth
/// (DisApoint).
/// </summary>
public enum DinoFood
{
	DestroyStart=1,
	DisApoint=2
}
