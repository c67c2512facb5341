/// <summary>What the race modes read of the game: the race's score.</summary>
public interface IGameManagerInterface
{
	int Score { get; }
}
