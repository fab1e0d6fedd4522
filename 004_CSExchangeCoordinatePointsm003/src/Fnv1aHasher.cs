/// <summary>
/// Hashes a string to 32 bits with FNV-1a over its UTF-16 chars; null yields 0.
/// </summary>
internal sealed class Fnv1aHasher
{
	internal static uint ComputeFnv1aHash(string text)
	{
		uint hash = default(uint);
		int i = 0;
		while (text != null)
		{
			int offsetBasis = -2128831035;
			hash = (uint)offsetBasis;
			i = 0;
			while (i < text.Length)
			{
				// Each whole 16-bit char is XORed in, not its bytes; multiplication wraps modulo
				// 2^32.
				hash = ((uint)text[i] ^ hash) * 16777619u;
				i++;
			}
			break;
		}
		return hash;
	}
}
