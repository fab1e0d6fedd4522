/*
 * Decides whether the program is licensed, through a single shared instance. ObtainPermission
 * reads an encoded serial from a current-user registry key and decodes it with a repeating key
 * shift. It then splits the result on ';' and accepts it when three things hold: the last field
 * matches a checksum derived from the startup drive's volume serial number, the optional expiry
 * field has not passed, and some earlier field is an allowed program name or a fixed string-table
 * entry. On failure, with windows allowed, a second thread shows a serial-number dialog, and an
 * accepted entry is written back to the registry. Temporary licences near expiry raise at most one
 * reminder per calendar day, and the user can switch each reminder band off.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;

namespace pelnovel
{
    public class Security
    {
        /// <summary>
        /// Runs once per process; the file name and registry subkey path come from the string
        /// table, and securityAppPath is shared by every instance and starts out pointed at the
        /// default file name.
        /// </summary>
        static Security()
        {
            securityLoc = StringTable.GetString(936);
            registryLoc = StringTable.GetString(988);
            securityAppPath = new Settings(securityLoc);
        }

        /// <summary>
        /// Only GetInstance calls this; Reset runs first so every string field and the allowed-name
        /// list are non-null before any property is set.
        /// </summary>
        private Security()
        {
            this.Reset();
            localization = new PrivoRix("");
        }

        /// <summary>
        /// Returns the single Security instance, it is created on first use.
        /// </summary>
        /// <returns>Security Object</returns>
        public static Security GetInstance()
        {
            // Created lazily; the one instance keeps its settings, allowed names and last message
            // for the rest of the process.
            if (instance == null)
            {
                instance = new Security();
            }

            return instance;
        }

        /// <summary>
        /// Sets the name of the licence file
        /// </summary>
        public string LicenceFileName
        {
            set
            {
                // Also pushed into the shared settings object; UpdatePath falls back to the
                // default name only while this is empty.
                seerFileString = value;
                securityAppPath.FileName = value;
            }
        }

        /// <summary>
        /// Gets or sets the note that can be saved with the licence
        /// </summary>
        public string Note
        {
            set
            {
                noteString = value;
            }
            get
            {
                return noteString;
            }
        }

        /// <summary>
        /// Set true if the note should be saved with the licence
        /// </summary>
        public bool PersistNote
        {
            set
            {
                persistTheNote = value;
            }
        }

        /// <summary>
        /// Set true if the program name should be saved with the licence
        /// </summary>
        public bool PersistProgramName
        {
            set
            {
                persistProgramNameString = value;
            }
        }

        /// <summary>
        /// Set true if the version number should be saved with the licence
        /// </summary>
        public bool PersistVersionNumber
        {
            set
            {
                persistVersionNumberString = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the program
        /// </summary>
        public string PublicProgramName
        {
            set
            {
                programName = value;
            }
            get
            {
                return programName;
            }
        }

        /// <summary>
        /// Gets or sets the version of the program
        /// </summary>
        public string PublicVersionNumber
        {
            set
            {
                versionNumber = value;
            }
            get
            {
                return versionNumber;
            }
        }

        /// <summary>
        /// Sets the secret names of the program, separated by ';', that a licence may grant.
        /// </summary>
        public string SecretProgramNameString
        {
            set
            {
                secretProgramNameString = value;
            }
        }

        /// <summary>
        /// Sets the secret version of the program.
        /// </summary>
        public string SecretVersionNumberString
        {
            set
            {
                secretVersionNumberString = value;
            }
        }

        /// <summary>
        /// Checks the licence stored in the registry
        /// </summary>
        /// <param name="showWindows">Set false if no window and no message is to be shown</param>
        /// <returns>True permission granted</returns>
        public bool ObtainPermission(bool showWindows = true)
        {
            // The message is cleared first so a later dialog only reports what this call produced.
            bool permissionsGiven = false;
            inputString = string.Empty;
            returnMessage = string.Empty;
            try
            {
                // For example, "A;B" adds two names, while an empty string adds one empty entry.
                // The list is only rebuilt by Reset, so each call appends to it; repeats do no
                // harm because Evaluate only looks for a match.
                string[] strings = secretProgramNameString.Split(';');
                allowedProgramNames.AddRange(strings);
                // Evaluate is only reached when a string value exists under the licence name in
                // the registry key.
                if (ReadLicence())
                {
                    permissionsGiven = Evaluate(inputString, showWindows);
                }
                // The dialog thread is started and not awaited, so this call still returns false;
                // a serial accepted in the dialog is saved to the registry, where a later call
                // will find it.
                if (!permissionsGiven && showWindows)
                {
                    Thread secondThread = new Thread(new ParameterizedThreadStart(ShowSerialNumberThread));
                    secondThread.Start(showWindows);
                    permissionsGiven = false;
                }
            }
            catch
            {
            }
            return permissionsGiven;
        }

        /// <summary>
        /// Resets all the strings of Security to empty
        /// </summary>
        public void Reset()
        {
            // Leaves localization, the open dialog and the static file and registry locations
            // untouched.
            persistTheNote = persistProgramNameString = persistVersionNumberString = false;
            seerFileString = string.Empty;
            secretProgramNameString = string.Empty;
            secretVersionNumberString = string.Empty;
            programName = string.Empty;
            versionNumber = string.Empty;
            noteString = string.Empty;
            returnMessage = string.Empty;
            allowedProgramNames = new List<string>();
            inputString = string.Empty;
        }

        /// <summary>
        /// Expects the decoded text to be laid out as name fields, then an expiry-or-marker field,
        /// then a checksum; "N1;N2;D;C" has names at indices 0 and 1, D at index 2 and C at index
        /// 3. It returns true on the first accepted name, and every false path sets returnMessage.
        /// </summary>
        private bool Evaluate(string serialNumber, bool showOnError)
        {
            try
            {
                string[] hejSeer;
                hejSeer = DecodeString(serialNumber).Split(';');
                // Fewer than three fields leaves no room for a name, a date and a checksum, so the
                // serial counts as not licensed.
                if (hejSeer.Length <= 2)
                {
                    returnMessage = localization.GetText(this.notLicensedText[0], this.notLicensedText[1]);
                    return false;
                }
                bool programNameFound = false;
                // The checksum inputs are fixed string-table values, not PublicProgramName, so
                // changing the public name does not invalidate a serial.
                programNameFound = CompareCheckSum(StringTable.GetString(730), StringTable.GetString(10272), hejSeer[hejSeer.Length - 1]);
                if (programNameFound)
                {
                    DateTime today = DateTime.MaxValue;
                    DateTime expiryDate = DateTime.MaxValue;
                    bool tempLicence = false;
                    // Any value other than the fixed marker is read as a day.month.year date; for
                    // example, "5.3.2031" gives new DateTime(2031, 3, 5). Missing parts or
                    // non-numeric text throw, and the catch below reports this as an invalid
                    // licence.
                    if (hejSeer[hejSeer.Length - 2] != StringTable.GetString(718))
                    {
                        today = DaytimeClock.GetToday();
                        int[] expiryDateInt = new int[3];
                        string[] ExpiryDateParts = hejSeer[hejSeer.Length - 2].Split('.');
                        for (int i = 0; i < 3; i++)
                        {
                            expiryDateInt[i] = Convert.ToInt32(ExpiryDateParts[i]);
                        }
                        expiryDate = new DateTime(expiryDateInt[2], expiryDateInt[1], expiryDateInt[0]);
                        // The comparison is strict, so the licence still works on the expiry day
                        // itself.
                        if (today > expiryDate)
                        {
                            returnMessage = localization.GetText(this.expiredText[0], this.expiredText[1]) + StringTable.GetString(2236) + hejSeer[hejSeer.Length - 2];
                            return false;                           
                        }
                        else
                        {
                            tempLicence = true;
                        }
                    }

                    // The last two fields are excluded from the scan because they hold the date
                    // and the checksum.
                    for (int i = 0; i < hejSeer.Length - 2; i++)
                    {
                        bool foundname = false;
                        foreach (string programName in allowedProgramNames)
                        {
                            // CompareTo is a culture-sensitive string comparison; a result of zero
                            // counts as a match.
                            if (programName.CompareTo(hejSeer[i]) == 0)
                            {
                                foundname = true;
                                break;
                            }
                        }

                        // A field that is neither an allowed name nor the fixed string-table entry
                        // is skipped, and scanning continues with the next field.
                        if (!foundname && hejSeer[i] != StringTable.GetString(757))
                        {
                            continue;
                        }
                        // Messages and the expiry reminder are produced only when showOnError is
                        // set; a silent check leaves returnMessage as ObtainPermission cleared it.
                        if (tempLicence && showOnError)
                        {
                            returnMessage = localization.GetText(this.temporaryLicenceText[0], this.temporaryLicenceText[1]) + StringTable.GetString(2236) + hejSeer[hejSeer.Length - 2];
                            DriveRealWarning(today, expiryDate);
                        }
                        else if (showOnError)
                        {
                            returnMessage = localization.GetText(this.validLicenceText[0], this.validLicenceText[1]);
                        }
                        return true;
                    }
                }
                else
                {
                    returnMessage = localization.GetText(this.invalidLicenceText[0], this.invalidLicenceText[1]);
                    return false;
                }
            }
            catch (System.Exception)
            {
                returnMessage = localization.GetText(this.invalidLicenceText[0], this.invalidLicenceText[1]);
                return false;
            }

            // Reached when no name field was accepted; the checksum and date were valid, but the
            // serial does not cover this program.
            returnMessage = localization.GetText(this.notLicensedText[0], this.notLicensedText[1]);
            return false;
        }

        /// <summary>
        /// Each character becomes c - k + 62, where k is the key character at the same position
        /// modulo the key length. One wrap of 94 brings printable input back into 32..125. For
        /// example, c = 65 and k = 65 give 62; c = 40 and k = 120 give -18, which wraps to 76.
        /// </summary>
        private string DecodeString(string receivedString)
        {
            string key = StringTable.GetString(738);
            string output = "";

            for (int i = 0; i < receivedString.Length; i++)
            {
                int subInt = receivedString[i] + 94 - key[i % key.Length] - 32;
                if (subInt < 32)
                {
                    subInt = subInt + 126 - 32;
                }
                else if (subInt >= 126)
                {
                    subInt = subInt - 126 + 32;
                }
                output += Convert.ToChar(subInt).ToString();
            }
            return output;
        }

        private bool FileAlreadyExists()
        {
            // Uses the same path that ReadLicenceFiles and SaveEvalStatus build.
            return File.Exists(this.GetFullFileLocation());
        }

        private string GetFullFileLocation()
        {
            // Joins the startup folder, a separator from the string table and the licence file
            // name.
            return Application.StartupPath + StringTable.GetString(8917) + this.UpdatePath();
        }

        private string UpdatePath()
        {
            // The fallback is stored, so later calls and the settings object keep the default
            // name.
            if (seerFileString.Length == 0)
            {
                seerFileString = securityLoc;
            }
            return seerFileString;
        }

        /// <summary>
        /// Days are truncated toward zero, so 14.9 days reports 14. The plural text is used only
        /// above 1; for 1 or 0 days the singular text is used, with an extra string-table suffix
        /// attached.
        /// </summary>
        private string GetTimeSpan(DateTime startdate, DateTime enddate)
        {
            TimeSpan diff = enddate - startdate;
            int days = (int)diff.TotalDays;
            return localization.GetText(this.remainingText[0], this.remainingText[1]) + StringTable.GetString(2236) + days.ToString() + StringTable.GetString(2236) + ((days > 1) ? localization.GetText(this.daysText[0], this.daysText[1]) : localization.GetText(this.dayText[0], this.dayText[1]) + StringTable.GetString(2270));
        }

        private uint getVolumeSerialNumber(string drive)
        {
            uint volumeSerialNumber = 0, maximumComponentLength = 0, fileSystemFlags = 0;
            StringBuilder volumeLabel = new StringBuilder(256);
            StringBuilder fileSystemName = new StringBuilder(256);
            // Turns the drive letter into a root path by appending a string-table suffix.
            drive += StringTable.GetString(784);
            try
            {
                // The return value is not checked; if the call fails, the serial keeps its
                // starting value of 0.
                GetVolumeInformation(drive, volumeLabel, (uint)volumeLabel.Capacity, ref volumeSerialNumber, ref maximumComponentLength, ref fileSystemFlags, fileSystemName, (uint)fileSystemName.Capacity);
            }
            catch
            {
                volumeSerialNumber = 0;
            }
            return volumeSerialNumber;
        }

        /// <summary>
        /// Traced with a volume serial of 123456789, product "AB" and company "C": subtracting 1964
        /// gives 123454825, and its last four digits 4825 times 7 give 33775. "ABC" sums to 198,
        /// serialStart is 123454825 - 33775 - 594 = 123420456, and the checksum is 4825 * 4 + 990 =
        /// 20290. Both numbers are formatted with string-table format strings and joined with a
        /// string-table separator. The result is compared, uppercased on both sides, with the last
        /// serial field.
        /// </summary>
        private bool CompareCheckSum(string productname, string companyname, string checkSumString)
        {
            DirectoryInfo rootInfo = new DirectoryInfo(Application.StartupPath);
            // Only the first character of the startup folder's root is used as the drive.
            char startupDrive = rootInfo.Root.ToString()[0];
            string drivePath = startupDrive.ToString();
            bool accessAllowed = false;
            try
            {
                uint volumeSerialNumber = getVolumeSerialNumber(drivePath) - 1964;
                // A volume serial with fewer than four decimal digits makes Substring throw, and
                // the catch turns that into a refusal.
                int beginInteger = int.Parse(volumeSerialNumber.ToString().Substring(volumeSerialNumber.ToString().Length - 4, 4)) * 7;
                productname = productname.ToUpper() + companyname.Substring(0, 1);
                int productSum = 0;
                for (int i = 0; i < productname.Length; i++)
                {
                    productSum += productname[i];
                }
                long serialStart = volumeSerialNumber - beginInteger - 3 * productSum;
                string computedserialNumber = serialStart.ToString(StringTable.GetString(799));
                string checkSum = (beginInteger / 7 * 4 + 5 * productSum).ToString(StringTable.GetString(797));

                string computedSerialAndCheckSum = (computedserialNumber + StringTable.GetString(792) + checkSum).ToUpper();
                string checkSumStringUpper = checkSumString.ToUpper();
                if (computedSerialAndCheckSum.CompareTo(checkSumStringUpper) == 0)
                {
                    accessAllowed = true;
                }
            }
            catch
            {
                accessAllowed = false;
            }
            return accessAllowed;
        }

        /// <summary>
        /// File-based counterpart of ReadLicence. It returns false without touching inputString
        /// when the file is missing; otherwise inputString gets the stored value, or empty if the
        /// entry is absent.
        /// </summary>
        private bool ReadLicenceFiles()
        {
            string fileLocation = this.GetFullFileLocation();
            securityAppPath.FileName = fileLocation;
            if (!File.Exists(fileLocation))
            {
                return false;
            }
            securityAppPath.Open();
            inputString = securityAppPath.Read(StringTable.GetString(774), string.Empty);
            return true;        
        }

        private bool ReadLicence()
        {
            bool readSuccessfully = false;
            try
            {
                // OpenSubKey returns null for a missing key, and the GetValue call then throws
                // into the catch; a non-string value also throws at the cast. Both cases mean no
                // licence was read.
                RegistryKey productKey = Registry.CurrentUser.OpenSubKey(registryLoc);
                inputString = (string)productKey.GetValue(StringTable.GetString(781));
                if (inputString == null)
                    readSuccessfully = false;
                else
                    readSuccessfully = true;
            }
            catch (Exception)
            {
                readSuccessfully = false;
            }
            return readSuccessfully;
        }

        /// <summary>
        /// seerFile and securityAppPath are the same object. Optional entries are written only when
        /// their persist flag is set, the encoded serial is always written, and Save commits
        /// everything. Exceptions are not caught here.
        /// </summary>
        private bool SaveEvalStatus()
        {
            Settings seerFile = securityAppPath;
            string fileLocation = this.GetFullFileLocation();
            seerFile.FileName = fileLocation;
            securityAppPath.Open();
            if (persistProgramNameString)
            {
                securityAppPath.Write(StringTable.GetString(820), programName);
            }
            if (persistVersionNumberString)
            {
                securityAppPath.Write(StringTable.GetString(11551), versionNumber);
            }
            securityAppPath.Write(StringTable.GetString(774), inputString);
            if (persistTheNote)
            {
                securityAppPath.Write(StringTable.GetString(824), noteString);
            }
            securityAppPath.Save();
            return true;
        }

        /// <summary>
        /// RegistryKey.SetValue stores a bool as its string form, "True" or "False", which is why
        /// DriveRealWarning reads these flags back as strings.
        /// </summary>
        private bool SaveEvalStatusReg(bool status, string filetype)
        {
            bool success = false;
            try
            {
                RegistryKey productKey = Registry.CurrentUser.CreateSubKey(registryLoc);
                productKey.SetValue(StringTable.GetString(781), inputString);
                productKey.SetValue(filetype, status);
                success = true;
            }
            catch (Exception)
            {
                success = false;
            }
            return success;
        }

        /// <summary>
        /// Stores the accepted serial, resets all four flags to the same status and records today
        /// as the last reminder date, so no reminder appears on the day a serial is entered.
        /// </summary>
        private bool SaveAllStatus(bool status)
        {
            bool success;
            try
            {
                RegistryKey productKey = Registry.CurrentUser.CreateSubKey(registryLoc);
                productKey.SetValue(StringTable.GetString(781), inputString);
                productKey.SetValue(StringTable.GetString(805), status);
                productKey.SetValue(StringTable.GetString(853), status);
                productKey.SetValue(StringTable.GetString(843), status);
                productKey.SetValue(StringTable.GetString(868), status);
                productKey.SetValue(StringTable.GetString(926), DateTime.Today.ToString(StringTable.GetString(904)));
                success = true;
            }
            catch (Exception)
            {
                success = false;
            }
            return success;
        }

        /// <summary>
        /// Runs on its own thread. If any process window title contains a string-table text, the
        /// last such window is brought forward instead of opening a new dialog; an already open
        /// dialog is also just brought forward.
        /// </summary>
        private void ShowSerialNumberThread(object showOnError)
        {
            try
            {
                IntPtr handle = IntPtr.Zero;
                Process[] processes = Process.GetProcesses();
                foreach (Process proc in processes)
                {
                    if (proc.MainWindowTitle.Contains(StringTable.GetString(959)))
                    {
                        handle = proc.MainWindowHandle;
                    }
                }
                bool setForeGround = (handle != IntPtr.Zero) ? true : false;
                if (setForeGround)
                {
                    SetForegroundWindow(handle);
                }
                else if (mySnow != null)
                {
                    try
                    {
                        mySnow.BringToFront();
                    }
                    catch
                    {
                    }
                }
                else
                {
                    mySnow = new SerialNumberDialog();
                    // Shows the reason the stored serial was refused before asking for a new one.
                    if (returnMessage != string.Empty)
                    {
                        MessageBox.Show(returnMessage);
                    }
                    mySnow.ShowDialog();
                    if (mySnow.DialogResult == DialogResult.OK)
                    {
                        returnMessage = string.Empty;
                        // A serial entered in the dialog is checked against the same rules as the
                        // stored one, and only an accepted serial replaces inputString and is
                        // saved.
                        if (Evaluate(mySnow.SerialNumber, (bool)showOnError))
                        {
                            inputString = mySnow.SerialNumber;
                            SaveAllStatus(true);
                        }
                        if (returnMessage != string.Empty)
                        {
                            MessageBox.Show(returnMessage);
                        }
                    }
                    // Cleared after the modal dialog closes, so the next failed check opens a
                    // fresh dialog.
                    mySnow = null;
                }
            }
            catch (ThreadAbortException abortException)
            {
                abortException.ToString();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
            }
            Environment.ExitCode = 0;
        }

        /// <summary>
        /// Records the user's choice not to see this reminder band again by storing false under the
        /// band's flag name.
        /// </summary>
        private void DriveWarning(string warningType)
        {
            SaveEvalStatusReg(false, warningType);
        }

        /// <summary>
        /// The four values are packed in the fixed order that ShowMessageBox reads by index 0 to 3.
        /// A separate thread is used so the licence check does not wait for the reminder.
        /// </summary>
        private void DriveWarning(DateTime today, DateTime expiryDate, string msg, string evalType)
        {
            try
            {
                ArrayList myArrayList = new ArrayList();
                myArrayList.Add(today);
                myArrayList.Add(expiryDate);
                myArrayList.Add(msg);
                myArrayList.Add(evalType);
                Thread messageThread = new Thread(new ParameterizedThreadStart(ShowMessageBox));
                messageThread.Start(myArrayList);
            }
            catch
            {
            }
        }

        private void ShowMessageBox(object arrayListThing)
        {
            MessageBoxDialog myBoxDialog = new MessageBoxDialog();
            // Index 0 is today and index 1 is the expiry date, giving the remaining-days text.
            myBoxDialog.MessageText = GetTimeSpan((DateTime)(arrayListThing as ArrayList)[0], (DateTime)(arrayListThing as ArrayList)[1]);
            myBoxDialog.EmailText = (arrayListThing as ArrayList)[2] as string;
            myBoxDialog.TypeOfWarning = (arrayListThing as ArrayList)[3] as string;
            myBoxDialog.ShowDialog();
            // Ticking the dialog's option switches this band off through the registry flag.
            if (myBoxDialog.CheckShow)
            {
                DriveWarning(myBoxDialog.TypeOfWarning);
            }
        }

        /// <summary>
        /// The computer ID shown repeats the two numbers CompareCheckSum derives: the volume serial
        /// minus 1964, then the last four digits times 7.
        /// </summary>
        private void DriveRealWarning(DateTime today, DateTime until)
        {
            RegistryKey myKey = Registry.CurrentUser.CreateSubKey(registryLoc);
            DateTime exp30 = today.AddDays(30);
            DateTime exp14 = today.AddDays(14);
            DateTime exp7 = today.AddDays(7);
            DirectoryInfo directoryInfo = new DirectoryInfo(Application.StartupPath);
            string currentDrive = directoryInfo.Root.ToString()[0].ToString();
            uint drive = this.getVolumeSerialNumber(currentDrive) - 1964;
            int volsernum = int.Parse(drive.ToString().Substring(drive.ToString().Length - 4, 4)) * 7;
            string aString = localization.GetText(this.warningHeaderText[0], this.warningHeaderText[1]) + StringTable.GetString(2236) + Environment.NewLine + localization.GetText(this.computerIdText[0], this.computerIdText[1]) + StringTable.GetString(2236) + drive.ToString() + StringTable.GetString(792) + volsernum.ToString() + Environment.NewLine + localization.GetText(this.warningFooterText[0], this.warningFooterText[1]);
            string lastDateString = string.Empty;
            try
            {
                lastDateString = (string)myKey.GetValue(StringTable.GetString(926));
            }
            catch
            {
                lastDateString = string.Empty;
            }
            string todayString = DateTime.Today.ToString(StringTable.GetString(904));
            // Limits reminders to once per calendar day. The date is stored before the band
            // checks, so a day with no band or with a suppressed band still counts as shown.
            if (lastDateString != todayString)
            {
                try
                {
                    myKey.SetValue(StringTable.GetString(926), todayString);
                }
                catch
                {
                }
                // Bands are checked in order, so an expiry exactly 14 days away falls in the first
                // band. Example: today 1 March and expiry 20 March gives 31 March >= 20 March and
                // 15 March <= 20 March, so the 30-day band applies; expiries more than 30 days
                // away show nothing.
                if (exp30 >= until && exp14 <= until)
                {
                    // Convert.ToBoolean returns false for a null string, so the explicit null
                    // check is what makes a missing flag mean "show".
                    if (Convert.ToBoolean((string)myKey.GetValue(StringTable.GetString(868))) || (myKey.GetValue(StringTable.GetString(868)) == null))
                    {
                        DriveWarning(today, until, aString, StringTable.GetString(868));
                    }
                    return;
                }
                if (exp14 >= until && exp7 <= until)
                {
                    if (Convert.ToBoolean((string)myKey.GetValue(StringTable.GetString(853))) || (myKey.GetValue(StringTable.GetString(853)) == null))
                    {
                        DriveWarning(today, until, aString, StringTable.GetString(853));
                    }
                    return;
                }
                if (exp7 >= until)
                {
                    if (Convert.ToBoolean((string)myKey.GetValue(StringTable.GetString(843))) || (myKey.GetValue(StringTable.GetString(843)) == null))
                    {
                        DriveWarning(today, until, aString, StringTable.GetString(843));
                    }
                }
            }
        }

        static string securityLoc;
        static string registryLoc;
        static Settings securityAppPath;
        static Security instance;
        /// <summary>
        /// Holds the last user-facing result of Evaluate; ObtainPermission clears it, and the
        /// dialog thread displays it.
        /// </summary>
        public string returnMessage;
        private PrivoRix localization;
        /// <summary>
        /// The encoded serial currently in use, loaded from the registry or the file, or taken from
        /// the dialog, and written back by the save methods.
        /// </summary>
        private string inputString = string.Empty;
        private string seerFileString;
        private string noteString;
        private bool persistTheNote;
        private bool persistProgramNameString;
        private bool persistVersionNumberString;
        private List<string> allowedProgramNames;
        private string programName;
        private string versionNumber;
        private string secretProgramNameString;
        private string secretVersionNumberString;
        /// <summary>
        /// The serial-number dialog while it is open, and null otherwise; the dialog thread uses it
        /// to avoid opening a second dialog.
        /// </summary>
        private SerialNumberDialog mySnow;

        [DllImport("USER32.DLL")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("kernel32.dll")]
        static extern long GetVolumeInformation(string drive, StringBuilder volumeName, uint volumeNameSize, ref uint serialNumber, ref uint maxComponentLength, ref uint fileSystemflags, StringBuilder fileSystemName, uint fileSystemNameSize);

        /// <summary>
        /// Each pair supplies the two arguments of one localization.GetText call.
        /// </summary>
        private string[] computerIdText = { StringTable.GetString(1959), StringTable.GetString(2002) };

        private string[] dayText = { StringTable.GetString(1991), StringTable.GetString(1996) };

        private string[] daysText = { StringTable.GetString(1992), StringTable.GetString(2046) };

        private string[] temporaryLicenceText = { StringTable.GetString(2043), StringTable.GetString(11) };

        private string[] invalidLicenceText = { StringTable.GetString(81), StringTable.GetString(117) };

        private string[] warningHeaderText = { StringTable.GetString(111), StringTable.GetString(209) };

        private string[] remainingText = { StringTable.GetString(283), StringTable.GetString(303) };

        private string[] expiredText = { StringTable.GetString(374), StringTable.GetString(362) };

        private string[] validLicenceText = { StringTable.GetString(389), StringTable.GetString(479) };

        private string[] notLicensedText = { StringTable.GetString(490), StringTable.GetString(544) };

        private string[] warningFooterText = { StringTable.GetString(636), StringTable.GetString(648) };

        /// <summary>
        /// Evaluate reads the current date only through this, as a date with no time part, so
        /// expiry comparisons work on whole days.
        /// </summary>
        private static class DaytimeClock
        {
            public static DateTime GetToday()
            {
                return DateTime.Today;
            }
        }
    }
}
