/// <summary>
/// Banner placement choices, where top is 1 and bottom is 2.
/// </summary>
public enum IronSourceBannerPosition
{
    TOP = 1,
    BOTTOM = 2
}
