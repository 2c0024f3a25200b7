/// <summary>
/// An empty class with no fields, methods or constructors, deriving only from object.
/// </summary>
public class RewardProgress
{
}
