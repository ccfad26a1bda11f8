/*
 * Analytics enumerations naming an acquisition's source, its soft or premium type, and an
 * authorization network. Each has explicit values starting at 0, with None or Soft at 0.
 */
namespace UnityEngine.Analytics.Experimental
{
    public enum AcquisitionSource
    {
        None = 0,
        Store = 1,
        Earned = 2,
        Promotion = 3,
        Gift = 4,
        RewardedAd = 5,
        TimedReward = 6,
        SocialReward = 7
    }

    public enum AcquisitionType
    {
        Soft = 0,
        Premium = 1
    }

    public enum AuthorizationNetwork
    {
        None = 0,
        Internal = 1,
        Facebook = 2,
        Twitter = 3,
        Google = 4,
        GameCenter = 5
    }
}
