/// <summary>
/// Subclass of Table with an empty constructor; it adds no members of its own.
/// </summary>
public class AccTable : Table {

	public AccTable() {
		

	}
}
