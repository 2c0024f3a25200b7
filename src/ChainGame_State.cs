/// <summary>
/// Stages of a game session: start, play, pause and end.
/// </summary>
public enum ChainGame_State
{
    State_Start,
    State_Play,
    State_Pause,
    State_End
}
