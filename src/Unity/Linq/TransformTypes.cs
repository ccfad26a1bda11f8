/*
 * Placement options for cloned and moved transforms; the names they share differ in value by one.
 */
namespace Unity.Linq
{
    public enum TransformCloneType
    {
        KeepOriginal = 0,
        FollowParent = 1,
        Origin = 2,
        DoNothing = 3
    }

    public enum TransformMoveType
    {
        FollowParent = 0,
        Origin = 1,
        DoNothing = 2
    }
}
