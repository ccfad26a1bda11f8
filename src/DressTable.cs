/// <summary>
/// Subclass of Table with no members; getOriginalTable casts rows in the Dress category to it.
/// </summary>
public class DressTable : Table {
}
