// Values equal RALVENIXGameConstants.currentLanguage.
public enum EnumLanguage
{
	English = 0,
	French = 1,
	Italian = 2,
	Spanish = 3,
	Portuguese = 4,
	German = 5,
	/// <summary>
	/// Indonesian (6) has no entry in LangIndex, which ends at GERMAN.
	/// </summary>
	Indonesian = 6
}
