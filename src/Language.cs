/// <summary>
/// The languages of the texts, in the order of their columns in Translator.index; undefined means
/// none was chosen yet.
/// </summary>
public enum Language
{
	english,
	french,
	german,
	spanish,
	italian,
	portuguese,
	chinese,
	undefined
}
