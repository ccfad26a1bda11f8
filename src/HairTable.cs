/// <summary>
/// Subclass of Table with no members; getOriginalTable casts rows in the Hair category to it.
/// </summary>
public class HairTable : Table {
}
