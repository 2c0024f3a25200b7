/// <summary>
/// Says whether an audio sub-item refers to a clip or to another item.
/// </summary>
public enum AudioSubItemType
{
    Clip,
    Item
}
