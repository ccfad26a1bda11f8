/// <summary>
/// Subclass of Table with no members; getOriginalTable casts rows in the Bag category to it.
/// </summary>
public class BagTable : Table {
}
