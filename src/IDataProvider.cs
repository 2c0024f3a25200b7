/// <summary>
/// Generic source that hands out a value of type T through Get.
/// </summary>
public interface IDataProvider<T>
{
    T Get();
}
