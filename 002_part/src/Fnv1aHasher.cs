/// <summary>
/// Computes a 32-bit FNV-1a hash over the string's UTF-16 chars, one char per step.
/// </summary>
internal sealed class Fnv1aHasher
{
    // FNV-1a hash algorithm
    internal static uint ComputeHash(string name)
    {
        // Null yields 0, while an empty string yields the starting offset basis unchanged.
        uint hash = 0u;
        if (name != null)
        {
            hash = 2166136261u;
            for (int i = 0; i < name.Length; i++)
            {
                hash = (hash ^ name[i]) * 16777619u;
            }
        }
        return hash;
    }
}
