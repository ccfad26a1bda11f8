/// <summary>
/// Subclass of Table with no members; getOriginalTable casts rows in the Top category to it.
/// </summary>
public class TopTable : Table {
}
