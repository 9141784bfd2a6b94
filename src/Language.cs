/// <summary>
/// The language that picks the native art: Chinese systems get the Chinese atlas and names.
/// </summary>
public enum Language
{
	LANGUAGE_ENGLISH,
	LANGUAGE_CHINESE,
}
