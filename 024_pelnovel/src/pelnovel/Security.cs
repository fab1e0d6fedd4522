/*
 * Checks a licence string against a value derived from the volume serial of the drive the program
 * starts from, against an expiry date and against a list of allowed program names, and keeps
 * accepted licences and warning flags under a per-user registry key. A caller gets the shared
 * instance from GetInstance, sets SecretProgramNameString, then calls ObtainPermission, which
 * checks any licence already stored in the registry. If that check fails and windows are allowed,
 * a separate thread shows a serial-number dialog, checks the entered number and saves it when it
 * passes. For time-limited licences that pass with windows allowed, ShowExpiryWarning may show a
 * days-left warning on another thread, at most once per calendar day.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Runtime.InteropServices;

namespace pelnovel
{
    /// <summary>
    /// Holds all licence state in instance fields; the only instance comes from GetInstance because
    /// the constructor is private.
    /// </summary>
    public class Security
    {
        /// <summary>
        /// Used to bring an already open serial-number window forward instead of opening a second
        /// one.
        /// </summary>
        [ DllImport( "USER32.DLL" ) ]
        public static extern bool SetForegroundWindow( IntPtr hWnd );

        /// <summary>
        /// Only the serial number output is used; the volume name and file system name buffers are
        /// filled and discarded.
        /// </summary>
        [ DllImport( "kernel32.dll" ) ]
        private static extern long GetVolumeInformation( String rootPathName, StringBuilder volumeName, uint volumeNameSize, ref uint serialNumber, ref uint maxComponentLength, ref uint fileSystemFlags, StringBuilder fileSystemName, uint fileSystemNameSize );

        private static String settingsPath = "\\Elranor\\m_050\\";
        public String returnMessage = "";
        private static String settingsKey = "Software\\Elranor\\m_050\\";

        /// <summary>
        /// Shared by all callers; its FileName is replaced through the LicenceFileName setter.
        /// </summary>
        private static Settings settings = new Settings(settingsPath);
        private static Security instance;
        private CSLocalization localization;
        private String licenceFileName = "";
        private String note;

        /// <summary>
        /// Filled by ObtainPermission with AddRange, so calling it again without Reset appends the
        /// same names a second time; duplicates do not change the lookup in CheckLicence.
        /// </summary>
        List<String> programNameList;
        /// <summary>
        /// Holds the licence string read from the registry or accepted from the dialog;
        /// SaveWarningFlag and SaveLicence write it back as UserKey.
        /// </summary>
        private String licenceData = String.Empty;

        //Tillhandahåller delprogrammets namn i klarspråk
        private String publicProgramName;

        //Tillhandahåller programmets version i klarspråk
        private String publicVersionNumber;

        private Boolean persistProgramName = false;

        private Boolean persistVersionNumber = false;

        private Boolean persistNote = false;

        //Innehåller programnamnen, åtskilda med semikolon
        private String secretProgramNameString;

        private String secretVersionNumberString;

        private SerialNumberDialog serialNumberDialog;

        /// <summary>
        /// Each pair is passed as the two arguments of localization.GetText; the call sites decide
        /// which message a pair supplies.
        /// </summary>
        private String[] victoryEvenString = new String[] { "VictoryEven", "1" };
        private String[] warningVictoryEvenString = new String[] { "WarningVictoryEven", "2" };
        private String[] warningVictoryEvenTimeString = new String[] { "WarningVictoryEventime", "3" };
        private String[] warningCompanyNameString = new String[] { "WarningCompanyName", "4" };
        private String[] warningUserNameString = new String[] { "WarningUserName", "5" };
        private String[] warningExpireDateString = new String[] { "WarningExpireDate", "6" };
        private String[] warningLicenceWrongString = new String[] { "WarningLicenceWrong", "7" };
        private String[] warningCompanyNameString2 = new String[] { "WarningCompanyName2", "8" };
        private String[] warningUserNameString2 = new String[] { "WarningUserName2", "9" };
        private String[] warningUserNameString3 = new String[] { "WarningUserName3", "10" };
        private String[] warningLicenceTimeString = new String[] { "WarningLicenceTime", "11" };

        #region Skyddade metoder

        // Kontrollerar licensnumret mot datorns nyckel, utgångsdatum och programlistan
        private Boolean CheckLicence(String serialNumber, Boolean showWindows)
        {
            // Any exception from decrypting, splitting, date parsing or ShowExpiryWarning lands in
            // the catch below and makes the check fail.
            try {
                // After decryption the parts are read as: program names first, then an expiry date
                // or UNLIMITED, then the key as the last part, so at least three parts are needed.
                String[] licenceParts = Decrypt(serialNumber).Split(';');
                if (licenceParts.Length > 2) {
                    // The key must match the value CheckKey derives for this machine before the
                    // date or program names are looked at.
                    if (!CheckKey("PRODUCT_NAME", "PRODUCT_CODE", licenceParts[licenceParts.Length - 1])) {
                        returnMessage = localization.GetText(warningUserNameString[0], warningUserNameString[1]);
                        return false;
                    }

                    // MaxValue placeholders stand for no expiry; they are only replaced when the
                    // date part is not UNLIMITED.
                    DateTime today = DateTime.MaxValue;
                    DateTime expireDate = DateTime.MaxValue;
                    Boolean timeLimited = false;
                    if (licenceParts[licenceParts.Length - 2] != "UNLIMITED") {
                        today = NetworkTime.GetLocalDate();
                        int[] dateValues = new int[3];
                        // The date is read as day, month, year separated by dots; fewer than three
                        // parts throws and is caught as a failed check.
                        String[] dateParts = licenceParts[licenceParts.Length - 2].Split('.');
                        for (int i = 0; i < 3; i++) {
                            dateValues[i] = Convert.ToInt32(dateParts[i]);
                        }
                        expireDate = new DateTime(dateValues[2], dateValues[1], dateValues[0]);
                        // The comparison is strict and both values are midnight dates, so the
                        // licence is still accepted on its expiry day itself.
                        if (today > expireDate) {
                            returnMessage = localization.GetText(warningCompanyNameString2[0], warningCompanyNameString2[1]) + " " + licenceParts[licenceParts.Length - 2];
                            return false;
                        }
                        timeLimited = true;
                    }

                    // Only the parts before the date are program names; the first one that is in
                    // programNameList, or is ALL, accepts the licence.
                    for (int i = 0; i < licenceParts.Length - 2; i++) {
                        Boolean found = false;
                        foreach (String programName in programNameList) {
                            if (programName.CompareTo(licenceParts[i]) == 0) {
                                found = true;
                                break;
                            }
                        }
                        if (found || licenceParts[i] == "ALL") {
                            // With showWindows false no message is set and no warning is shown,
                            // but the licence is still accepted.
                            if (timeLimited & showWindows) {
                                returnMessage = localization.GetText(warningCompanyNameString[0], warningCompanyNameString[1]) + " " + licenceParts[licenceParts.Length - 2];
                                ShowExpiryWarning(today, expireDate);
                            } else if (showWindows) {
                                returnMessage = localization.GetText(warningUserNameString2[0], warningUserNameString2[1]);
                            }
                            return true;
                        }
                    }
                }
            } catch (Exception) {
                returnMessage = localization.GetText(warningUserNameString[0], warningUserNameString[1]);
                return false;
            }
            // Reached when there are fewer than three parts or no program-name part matches.
            returnMessage = localization.GetText(warningUserNameString3[0], warningUserNameString3[1]);
            return false;
        }

        // Dekrypterar licensnumret
        private String Decrypt(String strToBeDecrypted)
        {
            // The key is applied cyclically through i modulo its length, so input longer than the
            // key reuses it from the start.
            String manualKey = "3629598abc12076defghijklmnopqrstu34567890123456789";
            string strDecrypted = string.Empty;
            for (int i = 0; i < strToBeDecrypted.Length; i++)
            {
                // Works out to character minus key character plus 62, then wraps by 94 into the
                // range 32 to 125; for example code 40 against key code 100 gives 2, which is
                // below 32, so 96 is used.
                int strToBeDecChar = strToBeDecrypted[i] + 94 - manualKey[i % manualKey.Length] - 32;
                if (strToBeDecChar < 32)
                    strToBeDecChar = strToBeDecChar + 126 - 32;
                else if (strToBeDecChar >= 126)
                    strToBeDecChar = strToBeDecChar - 126 + 32;
                // A result outside the char range makes Convert.ToChar throw, which CheckLicence
                // catches.
                strDecrypted += Convert.ToChar(strToBeDecChar).ToString();
            }
            return strDecrypted;
        }

        // Ritar upp texten med hur många dagar licensen finns kvar
        private String DaysLeftText(System.DateTime a, System.DateTime c)
        {
            TimeSpan einterval;
            einterval = c - a;
            // The cast truncates toward zero, so 10.7 days between the dates shows as 10.
            int d = (int)einterval.TotalDays;
            // The first text is used when more than one day is left; at one day or fewer the
            // second text is used and followed by a full stop.
            return localization.GetText(warningLicenceWrongString[0], warningLicenceWrongString[1]) + " " + d + " " + (d > 1 ? localization.GetText(warningVictoryEvenTimeString[0], warningVictoryEvenTimeString[1]) : localization.GetText(warningVictoryEvenString[0], warningVictoryEvenString[1]) + ".");
        }

        // Hämtar volymens serienummer för enheten
        private uint GetVolumeSerial(String a)
        {
            uint u = 0;
            uint ul = 0;
            uint us = 0;
            // 256 chars is passed as the buffer size for both text outputs.
            StringBuilder sb = new StringBuilder(256);
            StringBuilder fsn = new StringBuilder(256);
            // The argument is a single drive letter; this turns it into a root path such as C:\.
            a += ":\\";
            try{
                // The API's return value is not checked, so u stays 0 if the serial is not
                // written; an exception from the call also leaves 0.
                GetVolumeInformation(a, sb, (uint)sb.Capacity, ref u, ref ul, ref us, fsn, (uint)fsn.Capacity);
            }catch{
                u = 0;
            }
            return u;
        }

        // Kontrollerar licensnyckeln mot enhetens serienummer
        private Boolean CheckKey(String u, String o, String licenceNumber)
        {
            DirectoryInfo di = new DirectoryInfo(Application.StartupPath);
            Boolean returnValue = false;
            // The first character of the startup directory's root is taken as the drive letter.
            string driveLetter = di.Root.ToString()[0].ToString();
            try {
                // Unsigned subtraction wraps for serials below 1964 instead of throwing, since the
                // code is not in a checked context.
                uint inValue = GetVolumeSerial(driveLetter) - 1964u;
                // Takes the last four decimal digits times 7; an inValue with fewer than four
                // digits makes Substring throw, which returns false.
                int software = int.Parse(inValue.ToString().Substring(inValue.ToString().Length - 4, 4)) * 7;
                u = u.ToUpper();
                // n is the sum of the character codes of the upper-cased name plus the first
                // character of the code string; an empty code string throws and is caught.
                string nameAndCode = u + o.Substring(0, 1);
                int n = 0;
                for (int i = 0; i < nameAndCode.Length; i++) {
                    n += nameAndCode[i];
                }
                long first = inValue - software - 3 * n;
                string m = first.ToString("D");
                // The expected licence key is these two numbers joined by a dash.
                string c = (software / 7 * 4 + 5 * n).ToString("D");

                // ToUpper on both sides makes the comparison case-insensitive.
                if ((m + "-" + c).ToUpper().CompareTo(licenceNumber.ToUpper()) == 0) returnValue = true;
            } catch {
                returnValue = false;
            }

            return returnValue;
        }

        // Registry access
        private Boolean ReadRegistryLicence() {
            Boolean returnValue = false;
            try{
                // If the key does not exist OpenSubKey returns null and the GetValue call below
                // throws, which is caught as no licence.
                RegistryKey inkey = Registry.CurrentUser.OpenSubKey(settingsKey);
                // Reads the user input key
                licenceData = (string) inkey.GetValue("UserKey");

                // A missing UserKey value gives null, so true means only that a string value was
                // found, not that it is valid.
                if(licenceData == null){
                    returnValue = false;
                }else{
                    returnValue = true;
                }
            }
            catch (Exception){
                returnValue = false;
            }
            return returnValue;
        }

        // Sparar licensnumret och om en varning ska visas
        private Boolean SaveWarningFlag(Boolean s, String typeOfWarning)
        {
            Boolean returnValue = false;
            try{
                // CreateSubKey opens the key or creates it, and UserKey is rewritten alongside the
                // flag with the current licenceData.
                RegistryKey inkey = Registry.CurrentUser.CreateSubKey(settingsKey);
                inkey.SetValue("UserKey", this.licenceData);
                // A bool passed as object is stored as the string True or False, which is why
                // ShowExpiryWarning reads it back as a string.
                inkey.SetValue(typeOfWarning, (object)s);
                returnValue = true;
            }catch (Exception){
                returnValue = false;
            }
            return returnValue;
        }

        // Sparar licensnumret och varningsinställningarna i registret
        private Boolean SaveLicence(Boolean s)
        {
            Boolean returnValue = false;
            try{
                // Saving a licence resets all three warning flags together and marks today as
                // already warned, so ShowExpiryWarning stays silent for the rest of the day.
                RegistryKey inkey = Registry.CurrentUser.CreateSubKey(settingsKey);
                inkey.SetValue("UserKey", this.licenceData);
                inkey.SetValue("ShowInfo", (object)s);
                inkey.SetValue("ShowWarningTwoWeeks", (object)s);
                inkey.SetValue("ShowWarningWeek", (object)s);
                inkey.SetValue("ShowWarningMonth", (object)s);
                inkey.SetValue("LastWarningDate", DateTime.Today.ToString("yyyyMMdd"));
                returnValue = true;
            }catch (Exception){
                returnValue = false;
            }
            return returnValue;
        }

        // Visar licensfönstret och kontrollerar det angivna licensnumret
        private void ShowSerialNumberDialog(object o)
        {
            // Runs on the thread started by ObtainPermission; o is the boxed showWindows value
            // passed on to CheckLicence.
            try {
                // Only one serialnumber dialog window at a time
                IntPtr serNum = System.IntPtr.Zero;
                // Every running process is searched by window title, so a dialog opened by another
                // instance of the program is also found.
                Process[] processes = Process.GetProcesses();
                foreach (Process proc in processes) {
                    if (proc.MainWindowTitle.Contains("Right-click to enter serialnumber")) {
                        serNum = proc.MainWindowHandle;
                    }
                }
                if (serNum != System.IntPtr.Zero) {
                    SetForegroundWindow(serNum);
                } else {
                    // The field is set only while the modal dialog below is open on this thread,
                    // and is cleared afterwards.
                    if(serialNumberDialog == null) {
                        serialNumberDialog = new SerialNumberDialog();
                        // Shows the message left by the failed stored-licence check before asking
                        // for a new number.
                        if(this.returnMessage!=String.Empty){
                            MessageBox.Show(this.returnMessage);
                        }
                        serialNumberDialog.ShowDialog();
                        if(serialNumberDialog.DialogResult == DialogResult.OK)
                        {
                            // Cleared so the message shown afterwards comes only from checking the
                            // newly entered number.
                            this.returnMessage = String.Empty;
                            // check permission
                            if(CheckLicence(serialNumberDialog.SerialNumber, (Boolean)o) == true)
                            {
                                // The entered number is stored and written to the registry only
                                // when it passes.
                                licenceData = serialNumberDialog.SerialNumber;
                                SaveLicence(true);
                            }
                            if(this.returnMessage != String.Empty)
                            {
                                MessageBox.Show(this.returnMessage);
                            }
                        }
                        serialNumberDialog = null;
                    } else {
                        // Finns ett licensnummerfönster redan, ta fram det till förgrunden.
                        try{
                            // Called from a thread other than the dialog's own; any exception is
                            // ignored.
                            serialNumberDialog.BringToFront();
                        } catch {
                        }
                    }
                }
            } catch (ThreadAbortException threadabort) {
                threadabort.ToString();
            } catch (Exception e) {
                MessageBox.Show(e.ToString());
            }
            System.Environment.ExitCode = 0;
        }

        // Registrerar att varningen inte ska visas igen
        private void DisableWarning(String p)
        {
            // p is the registry value name of the warning, such as ShowWarningMonth; storing False
            // suppresses that band.
            SaveWarningFlag(false, p);
        }

        // Visar varningsdialogen i en egen tråd
        private void ShowWarningAsync(System.DateTime fromDate, System.DateTime toDate, String messString, String typeOfWarning)
        {
            try{
                // Give an arraylist to the messagedialog thread.
                ArrayList al = new ArrayList();
                al.Add(fromDate);
                al.Add(toDate);
                al.Add(messString);
                al.Add(typeOfWarning);
                // The thread is not marked as background, so an open warning dialog keeps the
                // process alive after the main form closes.
                Thread messageDialogThread = new Thread(new ParameterizedThreadStart(ShowWarningDialog));
                messageDialogThread.Start(al);
            } catch {
            }
        }

        // Metoden startar messagedialogen med Arraylisten som argument
        private void ShowWarningDialog(object o)
        {
            MessageBoxDialog infoWarning = new MessageBoxDialog();
            // Only the two dates reach DaysLeftText; the message string is shown as EmailText.
            infoWarning.MessageText = DaysLeftText((System.DateTime)((ArrayList)o)[0], (System.DateTime)((ArrayList)o)[1]);
            infoWarning.EmailText = ((ArrayList)o)[2] as String;
            infoWarning.TypeOfWarning = ((ArrayList)o)[3] as String;
            infoWarning.ShowDialog();

            // Registrera så att rutan inte visas igen
            if (infoWarning.CheckShow == true)
            {
                DisableWarning(infoWarning.TypeOfWarning);
            }
        }

        // Visar en varning en gång per dag när licensen snart går ut
        private void ShowExpiryWarning(System.DateTime today, System.DateTime expireDate)
        {
            RegistryKey inkey = Registry.CurrentUser.CreateSubKey(settingsKey);
            // Three bands are tested in this order: expiry within 14 to 30 days, then 7 to 14
            // days, then 7 days or less; for example expiry 10 days away fails the first test,
            // since today plus 14 is after it, and gets ShowWarningTwoWeeks.
            System.DateTime monthBefore = today.AddDays(30);
            System.DateTime twoWeeksBefore = today.AddDays(14);
            System.DateTime weekBefore = today.AddDays(7);
            DirectoryInfo di = new DirectoryInfo(Application.StartupPath);
            string driveLetter = di.Root.ToString()[0].ToString();
            // Recomputes the same two values that CheckKey uses and puts them in the message as a
            // dash-joined pair.
            uint inValue = GetVolumeSerial(driveLetter) - 1964u;
            int software = int.Parse(inValue.ToString().Substring(inValue.ToString().Length - 4, 4)) * 7;
            string message = localization.GetText(warningExpireDateString[0], warningExpireDateString[1]) + " " + Environment.NewLine
                + localization.GetText(victoryEvenString[0], victoryEvenString[1]) + " " + inValue.ToString() + "-" + software.ToString() + Environment.NewLine
                + localization.GetText(warningLicenceTimeString[0], warningLicenceTimeString[1]);

            string lastDate = string.Empty;
            try {
                lastDate = (string)inkey.GetValue("LastWarningDate");
            } catch {
                lastDate = string.Empty;
            }
            string todayText = DateTime.Today.ToString("yyyyMMdd");
            // Once a day at most; the date is written before the band tests, so a day with expiry
            // beyond 30 days also counts as warned.
            if (lastDate == todayText) {
                return;
            }
            try {
                inkey.SetValue("LastWarningDate", todayText);
            } catch {
            }

            if (monthBefore >= expireDate && twoWeeksBefore <= expireDate) {
                // Skipped only when the flag exists and reads as false; a missing value gives
                // null, which is shown. A non-string value throws here, and that exception reaches
                // CheckLicence and fails the licence.
                if (!Convert.ToBoolean((string)inkey.GetValue("ShowWarningMonth")) && inkey.GetValue("ShowWarningMonth") != null) {
                    return;
                }
                ShowWarningAsync(today, expireDate, message, "ShowWarningMonth");
                return;
            }
            if (twoWeeksBefore >= expireDate && weekBefore <= expireDate) {
                if (!Convert.ToBoolean((string)inkey.GetValue("ShowWarningTwoWeeks")) && inkey.GetValue("ShowWarningTwoWeeks") != null) {
                    return;
                }
                ShowWarningAsync(today, expireDate, message, "ShowWarningTwoWeeks");
                return;
            }
            if (weekBefore >= expireDate) {
                if (!Convert.ToBoolean((string)inkey.GetValue("ShowWarningWeek")) && inkey.GetValue("ShowWarningWeek") != null) {
                    return;
                }
                ShowWarningAsync(today, expireDate, message, "ShowWarningWeek");
            }
        }
        #endregion

        #region Publika metoder

        /// <summary>
        /// Identifies the program and checks serialnumber
        /// </summary>
        /// <returns></returns>
        public Boolean ObtainPermission(bool showWindows = true)
        {
            // Control variable
            Boolean b = false;
            // Both are cleared so results from an earlier call do not leak into this one.
            licenceData = String.Empty;
            returnMessage = String.Empty;
            try {
                // Read program list
                String[] programList = secretProgramNameString.Split(';');
                programNameList.AddRange(programList);

                // Check if there is preexisting licence
                if (ReadRegistryLicence() == true) {
                    b = CheckLicence(licenceData, showWindows);
                }

                // Get permission
                if (b == false & showWindows) {
                    // The dialog thread is not awaited, so this call returns false at once and a
                    // number accepted in the dialog only counts on a later call, through the
                    // registry.
                    Thread parameterTascam = new Thread(new ParameterizedThreadStart(ShowSerialNumberDialog));
                    parameterTascam.Start((Boolean)showWindows);
                    b = false;
                }
            } catch {
            }

            return b;
        }

        /// <summary>
        /// Adjust settings after licence control
        /// </summary>
        public void Reset()
        {
            // A new list replaces the old one, which also discards names appended by earlier
            // ObtainPermission calls.
            programNameList = new List<String>();
            publicProgramName = String.Empty;
            publicVersionNumber = string.Empty;
            persistProgramName = false;
            persistNote = false;
            persistVersionNumber = false;
            secretProgramNameString = string.Empty;
            secretVersionNumberString = string.Empty;
            returnMessage = string.Empty;
            licenceFileName = string.Empty;
            note = string.Empty;
            licenceData = String.Empty;
        }

        #endregion

        #region Internfunktioner

        private Security()
        {
            // Reset must run first because it creates programNameList, which ObtainPermission
            // appends to.
            Reset();
            localization = new CSLocalization("");
        }

        #endregion


        public string LicenceFileName
        {
            // Also changes the file name on the static settings object shared by every caller.
            set { licenceFileName = value; settings.FileName = value; }
        }

        public string Note{
            get { return note; }
            set { note = value; }
        }

        public bool PersistNote
        {
            set { persistNote = value; }
        }

        public bool PersistProgramName
        {
            set { persistProgramName = value; }
        }

        public bool PersistVersionNumber
        {
            set { persistVersionNumber= value; }
        }

        public string PublicProgramName
        {
            get { return publicProgramName; }
            set { publicProgramName = value; }
        }

        public string PublicVersionNumber
        {
            get { return publicVersionNumber; }
            set { publicVersionNumber= value; }
        }

        public string SecretProgramNameString
        {
            set { secretProgramNameString = value; }
        }

        public string SecretVersionNumberString
        {
            set { secretVersionNumberString = value; }
        }

        #region Singleton

        /// <summary>
        /// Singleton-mönster
        /// </summary>
        /// <returns></returns>
        public static Security GetInstance()
        {
            // Created on the first call and returned unchanged on every later call.
            if (instance == null)
            {
                instance = new Security();
            }

            return instance;
        }

        #endregion

        /// <summary>
        /// Date helper for the licence check
        /// </summary>
        private static class NetworkTime
        {
            /// <summary>
            /// Returns the date to check the licence against
            /// </summary>
            /// <returns>The current date</returns>
            public static DateTime GetLocalDate()
            {
                // Uses the local clock with the time at midnight, so CheckLicence compares whole
                // days only.
                return DateTime.Today;
            }
        }
    }
}
