/*
 * Persists two viewer settings, an active index and a user-defined attribute name, in the Generic
 * section of an INI file through the Win32 profile-string functions. ReadSettings locates the file
 * with FindSettingsFile, which searches several folders in order. WriteSettings writes to the
 * ATTRIBUTES folder of the open model. When no usable file is found, ReadSettings returns 0 and
 * the empty string.
 */
using System.Text;
using Tekla.Structures;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

internal static class SettingsStore
{
    /// <summary>
    /// Thin wrapper around the kernel32 profile-string calls for one INI file; its path is made
    /// absolute once, in the constructor.
    /// </summary>
    private class IniFile
    {
        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        private static extern long WritePrivateProfileString(string section, string key, string val,
            string filePath);

        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder buf,
            int size, string filePath);

        private readonly string _filePath = string.Empty;

        public IniFile(string filePath)
        {
            _filePath = new FileInfo(filePath).FullName.ToString();
        }

        public void DeleteKey(string key, string section)
        {
            // A null value makes WritePrivateProfileString delete the key; DeleteSection also
            // passes a null key, which removes the whole section.
            WriteValue(key, null, section);
        }

        public void DeleteSection(string section)
        {
            WriteValue(null, null, section);
        }

        public bool HasKey(string key, string section)
        {
            // A key that exists but holds an empty value counts as missing.
            return ReadValue(key, section).Length > 0;
        }

        public string ReadValue(string key, string section)
        {
            // The buffer holds 255 characters, so longer values come back truncated; a missing key
            // or file yields the empty default.
            StringBuilder stringBuilder = new StringBuilder((int)byte.MaxValue);
            GetPrivateProfileString(section, key, string.Empty, stringBuilder, byte.MaxValue, _filePath);
            return stringBuilder.ToString();
        }

        public void WriteValue(string key, string value, string section)
        {
            WritePrivateProfileString(section, key, value, _filePath);
        }
    }

    private const string Attribute = "Attribute";

    private const string Active = "Active";

    private const string Generic = "Generic";

    private const string shareName = "FenraVik.Settings.ini";

    public static void ReadSettings(out int selectedIndex, out string uda)
    {
        selectedIndex = 0;
        uda = string.Empty;
        string settingsFolder = FindSettingsFile();
        if (!string.IsNullOrWhiteSpace(settingsFolder))
        {
            var iniFile = new IniFile(Path.Combine(settingsFolder, shareName));
            // FindSettingsFile only accepts a file whose Active value is non-empty, but a
            // non-numeric value still makes int.Parse throw here.
            selectedIndex = int.Parse(iniFile.ReadValue("Active", "Generic"));
            uda = iniFile.ReadValue("Attribute", "Generic");
        }
    }

    public static void WriteSettings(int index, string uda)
    {
        try
        {
            // Always targets the open model's ATTRIBUTES folder; any exception is caught and
            // dropped, so the caller gets no sign of a failed save.
            var iniFile = new IniFile(new Tekla.Structures.Model.Model().GetInfo().ModelPath + "\\ATTRIBUTES\\" + shareName);
            iniFile.WriteValue("Active", index.ToString(), "Generic");
            iniFile.WriteValue("Attribute", uda.ToString(), "Generic");
        }
        catch (Exception ex)
        {
            ex.ToString();
        }
    }

    /// <summary>
    /// The file name comparison is exact and case-sensitive, and a folder that cannot be listed
    /// counts as having no settings file.
    /// </summary>
    private static bool IsSettingsFileExists(string filePath)
    {
        try
        {
            var settings =
                Directory.GetFiles(filePath).FirstOrDefault(e => Path.GetFileName(e) == shareName);
            if (!string.IsNullOrWhiteSpace(settings))
                return new IniFile(settings).HasKey("Active", "Generic");
        }
        catch (Exception ex)
        {
            ex.ToString();
        }

        return false;
    }

    /// <summary>
    /// Searches the model's ATTRIBUTES folder first, then the XS_PROJECT, XS_MACRO_DIRECTORY and
    /// XS_FIRM folders. Each option may list several folders separated by semicolons, and the first
    /// folder holding a file with a non-empty Active key wins. Returns null when no folder
    /// qualifies, which ReadSettings treats as having no settings.
    /// </summary>
    private static string FindSettingsFile()
    {
        string sharedDirectory = string.Empty;
        string environmentFolder = string.Empty;
        string machineDefinitionsFolder = string.Empty;
        string value = new Tekla.Structures.Model.Model().GetInfo().ModelPath + "\\ATTRIBUTES";
        TeklaStructuresSettings.GetAdvancedOption("XS_PROJECT", ref sharedDirectory);
        TeklaStructuresSettings.GetAdvancedOption("XS_FIRM", ref environmentFolder);
        TeklaStructuresSettings.GetAdvancedOption("XS_MACRO_DIRECTORY", ref machineDefinitionsFolder);
        List<string> list = new List<string>();
        if (Directory.Exists(value) && IsSettingsFileExists(value))
            list.Add(value);
        string[] array = sharedDirectory.Split(new char[1] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        foreach (string text in array)
            if (Directory.Exists(text) && IsSettingsFileExists(text))
                list.Add(text);
        array = machineDefinitionsFolder.Split(new char[1] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        foreach (string text2 in array)
            if (Directory.Exists(text2) && IsSettingsFileExists(text2))
                list.Add(text2);
        array = environmentFolder.Split(new char[1] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        foreach (string text3 in array)
            if (Directory.Exists(text3) && IsSettingsFileExists(text3))
                list.Add(text3);
        return list.FirstOrDefault();
    }
}
