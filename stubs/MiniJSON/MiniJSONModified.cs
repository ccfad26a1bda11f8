// Stand-in for MiniJSONModified: the same jsonDecode/jsonEncode as MiniJSON.
public class MiniJSONModified : MiniJSON
{
}
