/// <summary>
/// Generic sink that accepts a value of type T through Consume.
/// </summary>
public interface IDataConsumer<T>
{
    void Consume(T value);
}
