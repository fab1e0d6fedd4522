/// <summary>
/// The folder's string table. Its texts are not in the project: every lookup returns the
/// placeholder "[id]".
/// </summary>
internal static class EmbeddedStringTable
{
	public static string GetString(int id)
	{
		return "[" + id + "]";
	}
}
