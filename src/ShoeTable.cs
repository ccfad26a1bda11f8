/// <summary>
/// Subclass of Table with no members; getOriginalTable casts rows in the Shoes category to it.
/// </summary>
public class ShoeTable : Table {
}
