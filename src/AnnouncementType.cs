/// <summary>
/// Kinds of announcement: text only, a URL, or one pointing to a chapter.
/// </summary>
public enum AnnouncementType
{
	TextOnly,
	URL,
	PointToChapter
}
