/// <summary>
/// Which side a prompt dialog's arrow points to, or none.
/// </summary>
public enum UseArrow{
    none,
    left,
    right,
    top,
    bottom
}
