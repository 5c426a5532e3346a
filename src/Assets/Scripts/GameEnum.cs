/// <summary>
/// Enumerations naming the two players, the game phases and the game mode.
/// </summary>
public enum WhichPlayer
{
    Player1,
    Player2
}

public enum GameState
{
    START,
    GAMEPLAY,
    FINISH,
    PAUSE
}

public enum GameMode
{
    SinglePlayer,
    MultiPlayer
}
