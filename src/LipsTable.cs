/// <summary>
/// Subclass of Table with no members; getOriginalTable casts rows in the Lips category to it.
/// </summary>
public class LipsTable : Table {
}
