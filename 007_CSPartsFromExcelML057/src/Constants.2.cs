/*
 * Holds shared display strings and fixed numbers. The string arrays are filled once, through
 * numbered StringResources lookups, when the class is first touched. Other code reads the values
 * by name.
 */
using System.Linq;

namespace CS_Parts_From_Excel__ML057_
{
    public class Constants
    {
        /// <summary>
        /// Being const, this value is compiled into callers in other assemblies, so changing it
        /// means rebuilding them.
        /// </summary>
        public const string charSeparator = "#";

        /// <summary>
        /// Fifteen entries, kept in the order the lookups are written.
        /// </summary>
        public static string[] ListBoxItems = new string[] { StringResources.Lookup(29472), StringResources.Lookup(29461), StringResources.Lookup(29552), StringResources.Lookup(29537), StringResources.Lookup(29527), StringResources.Lookup(29517), StringResources.Lookup(29609), StringResources.Lookup(29584), StringResources.Lookup(29593), StringResources.Lookup(29576), StringResources.Lookup(29681), StringResources.Lookup(29665), StringResources.Lookup(29674), StringResources.Lookup(29658), StringResources.Lookup(29632) };
        /// <summary>
        /// Fixed literal, not computed from the lengths of ListBoxItems or StaticListBoxItems, so
        /// it does not follow changes to either array.
        /// </summary>
        public const int staticItemStartIndex = 16;

        public static string[] StaticListBoxItems = new string[] { StringResources.Lookup(29645), StringResources.Lookup(28725), StringResources.Lookup(28734), StringResources.Lookup(28707), StringResources.Lookup(28713), StringResources.Lookup(28689), StringResources.Lookup(28697) };
        /// <summary>
        /// Twenty-three entries, at indices 0 to 22.
        /// </summary>
        public static string[] HeaderTexts = new string[] { StringResources.Lookup(28673), StringResources.Lookup(28790), StringResources.Lookup(28753), StringResources.Lookup(28738), StringResources.Lookup(28857), StringResources.Lookup(28847), StringResources.Lookup(28811), StringResources.Lookup(28914), StringResources.Lookup(28923), StringResources.Lookup(28906), StringResources.Lookup(28883), StringResources.Lookup(28867), StringResources.Lookup(28876), StringResources.Lookup(28988), StringResources.Lookup(28962), StringResources.Lookup(28975), StringResources.Lookup(28953), StringResources.Lookup(28929), StringResources.Lookup(28938), StringResources.Lookup(28943), StringResources.Lookup(29045), StringResources.Lookup(29053), StringResources.Lookup(29029) };
        public static string[] OldHeaderTexts = new string[] { StringResources.Lookup(29037), StringResources.Lookup(29013), StringResources.Lookup(29021), StringResources.Lookup(28997), StringResources.Lookup(29003), StringResources.Lookup(29105), StringResources.Lookup(29111), StringResources.Lookup(29119), StringResources.Lookup(29095), StringResources.Lookup(29103), StringResources.Lookup(29079), StringResources.Lookup(29087), StringResources.Lookup(29063), StringResources.Lookup(29069), StringResources.Lookup(29171) };
        /// <summary>
        /// The values 20, 21 and 22 are the three highest indices of the 23-entry HeaderTexts. They
        /// lie beyond the 15 entries of OldHeaderTexts.
        /// </summary>
        public static int[] OldHeaderPosition = new int[] { 20, 21, 22 };
        /// <summary>
        /// The trailing space is part of the value, which is four characters long.
        /// </summary>
        public const string udaConst = "UDA ";
        public const int m_UDA_i = 7;
    }
}
