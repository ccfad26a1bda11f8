/// <summary>
/// Subclass of Table with no members; getOriginalTable casts rows in the Beach category to it.
/// </summary>
public class BeachTable : Table {
}
