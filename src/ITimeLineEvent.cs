/// <summary>
/// An event placed on a timeline at a normalized time, run by Process.
/// </summary>
public interface ITimeLineEvent
{
    float NormalizedTime { get; }
    void Process();
}
