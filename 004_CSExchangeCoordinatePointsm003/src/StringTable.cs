/// <summary>
/// The program's string table. Its texts are not in the project: every lookup returns the
/// placeholder "[id]".
/// </summary>
internal static class StringTable
{
	internal static string GetString(int id)
	{
		return "[" + id + "]";
	}
}
