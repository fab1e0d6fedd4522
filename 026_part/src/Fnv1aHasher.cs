    /// <summary>
    /// Computes a 32-bit FNV-1a hash over a string's UTF-16 chars; null returns 0 and an empty
    /// string returns the offset basis 2166136261.
    /// </summary>
    internal sealed class Fnv1aHasher
    {
        internal static uint ComputeHash(string aal)
        {
            uint num = 0U;
            if (aal == null)
            {
                return num;
            }
            num = 2166136261U;
            for (int i = 0; i < aal.Length; i++)
            {
                char c = aal[i];
                // Each whole 16-bit char, not each byte, is XORed in before multiplying by the FNV
                // prime, so non-ASCII text hashes differently from byte-wise FNV-1a.
                num = (c ^ num) * 16777619U;
            }
            return num;
        }
    }
