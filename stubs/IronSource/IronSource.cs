// Stand-in for the ironSource SDK agent: the consent answer is recorded.
public class IronSource
{
	public static readonly IronSource Agent = new IronSource();
	public static bool? consent;

	public void setConsent(bool consent) { IronSource.consent = consent; }
}
