/// <summary>
/// Subclass of Table with no members; getOriginalTable casts rows in the Pant category to it.
/// </summary>
public class PantTable : Table {
}
