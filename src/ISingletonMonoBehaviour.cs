/// <summary>
/// Exposes whether a MonoBehaviour is the singleton object.
/// </summary>
internal interface ISingletonMonoBehaviour
{
    bool isSingletonObject { get; }
}
