/// <summary>
/// Subclass of Table with no members; getOriginalTable casts rows in the Eyes category to it.
/// </summary>
public class EyesTable : Table {
}
