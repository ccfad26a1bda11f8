/// <summary>
/// Subclass of Table with no members; getOriginalTable casts rows in the Jewellery category to it.
/// </summary>
public class JewelleryTable : Table {
}
