/*
 * Holds shared constant values and string tables in one static class. The scalar members are
 * compile-time constants, while each string array is filled once, when the class's static fields
 * are first initialized, by calling ResourceLoader.LookupString with a numeric id for every entry.
 * Array order follows the order of the ids as written.
 */
namespace CS_Parts_From_Excel__ML057_
{
    public class Constants
    {
        public const string charSeparator = "#";
        /// <summary>
        /// Written in hex, so its value is 16.
        /// </summary>
        public const int staticItemStartIndex = 0x10;
        /// <summary>
        /// The trailing space is part of the value, so any text appended directly after this prefix
        /// stays separated from it.
        /// </summary>
        public const string udaConst = "UDA ";
        public const int m_UDA_i = 7;
        /// <summary>
        /// Fifteen entries, each looked up through ResourceLoader.LookupString during static
        /// initialization, so a failing lookup surfaces when the class is first used.
        /// </summary>
        public static string[] ListBoxItems = new string[] { ResourceLoader.LookupString(12366), ResourceLoader.LookupString(12347), ResourceLoader.LookupString(12318), ResourceLoader.LookupString(12303), ResourceLoader.LookupString(12537), ResourceLoader.LookupString(12499), ResourceLoader.LookupString(12471), ResourceLoader.LookupString(12478), ResourceLoader.LookupString(12455), ResourceLoader.LookupString(12438), ResourceLoader.LookupString(12447), ResourceLoader.LookupString(12431), ResourceLoader.LookupString(13172), ResourceLoader.LookupString(13156), ResourceLoader.LookupString(13166) };
        /// <summary>
        /// Seven entries, resolved the same way as ListBoxItems.
        /// </summary>
        public static string[] StaticListBoxItems = new string[] { ResourceLoader.LookupString(13139), ResourceLoader.LookupString(13147), ResourceLoader.LookupString(13120), ResourceLoader.LookupString(13133), ResourceLoader.LookupString(13111), ResourceLoader.LookupString(13119), ResourceLoader.LookupString(13095) };
        /// <summary>
        /// Twenty-three entries, against fifteen in OldHeaderTexts below.
        /// </summary>
        public static string[] HeaderTexts = new string[] { ResourceLoader.LookupString(13103), ResourceLoader.LookupString(13080), ResourceLoader.LookupString(13311), ResourceLoader.LookupString(13292), ResourceLoader.LookupString(13255), ResourceLoader.LookupString(13233), ResourceLoader.LookupString(13205), ResourceLoader.LookupString(13212), ResourceLoader.LookupString(13189), ResourceLoader.LookupString(12916), ResourceLoader.LookupString(12925), ResourceLoader.LookupString(12909), ResourceLoader.LookupString(12882), ResourceLoader.LookupString(12866), ResourceLoader.LookupString(12876), ResourceLoader.LookupString(12849), ResourceLoader.LookupString(12839), ResourceLoader.LookupString(12847), ResourceLoader.LookupString(12820), ResourceLoader.LookupString(12817), ResourceLoader.LookupString(12827), ResourceLoader.LookupString(12803), ResourceLoader.LookupString(12811) };
        public static string[] OldHeaderTexts = new string[] { ResourceLoader.LookupString(13043), ResourceLoader.LookupString(13051), ResourceLoader.LookupString(13027), ResourceLoader.LookupString(13035), ResourceLoader.LookupString(13013), ResourceLoader.LookupString(13023), ResourceLoader.LookupString(13017), ResourceLoader.LookupString(12993), ResourceLoader.LookupString(13001), ResourceLoader.LookupString(12977), ResourceLoader.LookupString(12985), ResourceLoader.LookupString(12961), ResourceLoader.LookupString(12969), ResourceLoader.LookupString(12947), ResourceLoader.LookupString(12957) };
        /// <summary>
        /// Holds 20, 21 and 22, with the last two written in hex.
        /// </summary>
        public static int[] OldHeaderPosition = new int[] { 20, 0x15, 0x16 };
    }
}
