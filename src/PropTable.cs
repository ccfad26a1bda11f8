/// <summary>
/// Subclass of Table with no members; getOriginalTable casts rows in the Prop category to it.
/// </summary>
public class PropTable : Table {
}
