// Values equal RALVENIXGameConstants.currentLanguage.
public enum LangIndex
{
	ENGLIGH = 0,
	FRENCH = 1,
	ITALIAN = 2,
	SPANISH = 3,
	PORTUGESS = 4,
	GERMAN = 5
}
