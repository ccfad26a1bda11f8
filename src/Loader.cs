/// <summary>
/// Holds one static flag, loaded, which starts false.
/// </summary>
public class Loader
{
    public static bool loaded;
}
