/// <summary>
/// An empty class: no fields, methods or constructors, and no base type but object.
/// </summary>
public class If
{
}
