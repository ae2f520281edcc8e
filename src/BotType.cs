/// <summary>
/// The kinds a spawn point can be given as its botType.
/// </summary>
public enum BotType
{
	Bird,
	Animal,
	Fish
}
