/// <summary>
/// The three powerups, numbered 0 to 2 in declared order.
/// </summary>
public enum PowerupEnums
{
	Shuffle,
	Bomb,
	IncreaseTime
};
