/// <summary>
/// Moods for the tutorial dialog character: default, happy or sad.
/// </summary>
public enum HazelMood{
    Default,
    Happy,
    Sad
}
