/*
 * Decides whether this program may run by checking a licence serial number against the current
 * machine, the licence end date and a list of allowed program names. The Security singleton reads
 * a stored serial from the current user's registry and decrypts it with a character-shift cipher.
 * It then accepts the serial only if a code built from the startup drive's volume serial matches.
 * If that fails and windows are allowed, a background thread asks the user for a serial, verifies
 * it and writes it back to the registry. Dates near the licence end raise at most one warning
 * dialog per day, and the user can switch each warning tier off.
 */
using System;
using System.IO;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace pelnovel
{
  /// <summary>
  /// Only one instance exists, and it is reached through GetInstance; static state such as the
  /// registry key name and the Settings object is set once in the static constructor.
  /// </summary>
  public class Security
  {
    string note=string.Empty;
    bool persistNote=false;
    bool persistProgramName=false;
    bool persistVersionNumber=false;
    public string returnMessage=string.Empty;
    string publicProgramName=string.Empty;
    string publicVersionNumber=string.Empty;
    /// <summary>
    /// Stays null until Reset builds it. ObtainPermission appends to it, and only Reset clears it.
    /// </summary>
    List<string> secretProgramNameList=null;
    string licenceFileName=string.Empty;
    string serialNumberString=string.Empty;
    string secretProgramNameString=string.Empty;
    string secretVersionNumberString=string.Empty;
    /// <summary>
    /// Non-null only while ShowSerialNumberDialog is showing the dialog, so a second request brings
    /// that dialog forward instead of opening another.
    /// </summary>
    SerialNumberDialog serialNumberDialog;
    static string secretLicenceFileName;
    static Security instance;
    static string cryptoRegistryKey;
    static Settings settings;
    CSLocalization locals;
    /// <summary>
    /// Each array holds two text variants that are passed together to locals.GetText, which picks
    /// the one to show.
    /// </summary>
    string[] returnMessagePrefixTecknadePass=new string[]{ResourceStrings.Lookup(1172),ResourceStrings.Lookup(1249)};
    string[] returnMessagePrefixBetaVersion=new string[]{ResourceStrings.Lookup(1268),ResourceStrings.Lookup(1231)};
    string[] notifyMessageDaysBeforeEnd=new string[]{ResourceStrings.Lookup(1227),ResourceStrings.Lookup(1245)};
    string[] notifyMessageBetaVersion=new string[]{ResourceStrings.Lookup(1240),ResourceStrings.Lookup(1288)};
    string[] notifyMessageUpgradeRights=new string[]{ResourceStrings.Lookup(1378),ResourceStrings.Lookup(1350)};
    string[] notifyMessageBetaVersionOver=new string[]{ResourceStrings.Lookup(1452),ResourceStrings.Lookup(1506)};
    string[] notifyMessageLicencePeriodProlonged=new string[]{ResourceStrings.Lookup(1592),ResourceStrings.Lookup(1644)};
    string[] notifyMessageLicenceFileMissing=new string[]{ResourceStrings.Lookup(1605),ResourceStrings.Lookup(1705)};
    string[] notifyMessageUpgradeRightsDate=new string[]{ResourceStrings.Lookup(1718),ResourceStrings.Lookup(1788)};
    string[] notifyMessageExtraFunctionLicenceEndPostpone=new string[]{ResourceStrings.Lookup(1833),ResourceStrings.Lookup(1811)};
    string[] notifyMessageExtraFunctionLicenceDaysLeft=new string[]{ResourceStrings.Lookup(1887),ResourceStrings.Lookup(1931)};

    static Security()
    {
      secretLicenceFileName=ResourceStrings.Lookup(249);
      cryptoRegistryKey=ResourceStrings.Lookup(205);
      // Settings starts on the default licence file name; LicenceFileName and the settings-path
      // helpers replace it later.
      settings=new Settings(secretLicenceFileName);
    }

    private Security()
    {
      // Reset must run before anything reads secretProgramNameList, because the field initialiser
      // leaves it null.
      Reset();
      locals=new CSLocalization(string.Empty);
    }

    /// <summary>
    /// Write-only. It updates both the local name and the shared Settings object, so later path
    /// building and file access use the same name.
    /// </summary>
    public string LicenceFileName
    {
      set 
      {
        licenceFileName=value;
        settings.FileName=value;
      }
    }

    public string Note
    {
      get {return note;}
      set
      {
        note=value;
      }
    }

    public bool PersistNote
    {
      set {persistNote=value;}
    }

    public bool PersistProgramName
    {
      set {persistProgramName=value;}
    }

    public bool PersistVersionNumber
    {
      set {persistVersionNumber=value;}
    }

    public string PublicProgramName
    {
      get {return publicProgramName;}
      set
      {
        publicProgramName=value;
      }
    }

    public string PublicVersionNumber
    {
      get {return publicVersionNumber;}
      set
      {
        publicVersionNumber=value;
      }
    }

    public string SecretProgramNameString
    {
      set
      {
        secretProgramNameString=value;
      }
    }

    public string SecretVersionNumberString
    {
      set
      {
        secretVersionNumberString=value;
      }
    }

    /// <summary>
    /// Creates the instance on the first call and returns the same object after that.
    /// </summary>
    public static Security GetInstance()
    {
      if (instance==null)
      {
        instance=new Security();
      }
      return instance;
    }

    [DllImport("USER32.DLL", CharSet=CharSet.Auto)]
    public static extern bool SetForegroundWindow(IntPtr hWnd);

    [DllImport("kernel32.dll")]
    static extern long GetVolumeInformation(string driveLetter, StringBuilder volumeNameBuffer, uint volumeNameBufferSize, ref uint volumeSerialNumber, 
            ref uint maximumComponentLength, ref uint fileSystemFlags, StringBuilder fileSystemNameBuffer, uint nFileSystemNameSize);

    /// <summary>
    /// Returns true only when the serial stored in the registry verifies. When it does not and
    /// showWindows is true, the entry dialog starts on its own thread and this call still returns
    /// false without waiting, so the dialog's outcome never reaches the caller. Any exception here
    /// also gives false.
    /// </summary>
    public bool ObtainPermission(bool showWindows=true)
    {
      bool permissionGranted=false;

      serialNumberString=string.Empty;
      returnMessage=string.Empty;

      try
      {
        // A secret name string such as "a;b" adds two entries. Repeated calls add the same names
        // again because the list is not cleared here.
        string[] splitProgramNameString=secretProgramNameString.Split(';');
        secretProgramNameList.AddRange(splitProgramNameString);
        
        // VerifyExistingLicence also fills serialNumberString, which is why it must run before
        // VerifySerialNumber.
        if (VerifyExistingLicence()==true)
        {
          permissionGranted=VerifySerialNumber(serialNumberString,showWindows);
        }
        
        if ((permissionGranted==false)&(showWindows==true))
        {
          Thread t=new Thread(new ParameterizedThreadStart(ShowSerialNumberDialog));
          t.Start(showWindows);
          permissionGranted=false;
        }
      }
      catch { }

      return permissionGranted;
    }

    /// <summary>
    /// Restores every setting to its empty default and gives the program-name list a new empty
    /// list.
    /// </summary>
    public void Reset()
    {
      persistProgramName=false;
      persistVersionNumber=false;
      persistNote=false;
      licenceFileName="";
      secretProgramNameString="";
      secretVersionNumberString="";
      publicProgramName="";
      publicVersionNumber="";
      note="";
      returnMessage="";
      secretProgramNameList=new List<string>();
      serialNumberString="";
    }

    #region private methods
    /// <summary>
    /// The decrypted serial is ';'-separated, with program names first, then an end date, then a
    /// machine code last. A layout such as "name;31.12.2030;code" passes only if all three checks
    /// succeed. Fewer than three fields fall through to the final message and false.
    /// </summary>
    private bool VerifySerialNumber(string serial, bool showWindows)
    {
      bool verificationOK=false;
      try
      {
        string decryptedString=Decrypt(serial);
        string[] splitDecryptedString=decryptedString.Split(';');

        if (splitDecryptedString.Length>2)
        {
          //tecknade pass
          if (CheckTeknadePass(ResourceStrings.Lookup(2041),ResourceStrings.Lookup(3836),
              splitDecryptedString[splitDecryptedString.Length-1])==false)
          {
            returnMessage=locals.GetText(notifyMessageUpgradeRights[0],notifyMessageUpgradeRights[1]);
            verificationOK=false;
            return verificationOK;
          }

          //betatid:                           
          DateTime dt=DateTime.MaxValue;
          DateTime endOfLicense=DateTime.MaxValue;

          bool dateValid=false;
   
          // A special value in the date field means the licence has no end date, so dateValid
          // stays false and no expiry warning is shown.
          if (splitDecryptedString[splitDecryptedString.Length-2]!=ResourceStrings.Lookup(1997))
          {
            dt=NetworkClock.GetToday();

            //datumet på licensen
            int[] intBeta=new int[3];
            // Parts are day, month and year. "31.12.2030" gives intBeta {31,12,2030} and so the
            // date 31 Dec 2030. Fewer parts or non-numbers throw, and the catch below turns that
            // into false.
            string[] strBeta=splitDecryptedString[splitDecryptedString.Length-2].Split('.');
            for (int j=0;j<3;j++)
            {
              intBeta[j]=Convert.ToInt32(strBeta[j]);
            }      
            endOfLicense=new DateTime(intBeta[2],intBeta[1],intBeta[0]);
                   
            if (dt>endOfLicense) 
            {
              returnMessage=locals.GetText(notifyMessageLicenceFileMissing[0],notifyMessageLicenceFileMissing[1])+
                            ResourceStrings.Lookup(1990)+splitDecryptedString[splitDecryptedString.Length-2];
              verificationOK=false;
              return verificationOK;
            }
            dateValid=true;
          }

          // The first name field that is in the allowed list, or equals the special wildcard
          // value, grants permission at once. If none match, the loop ends and the method falls
          // through to the final message.
          for (int a=0;a<splitDecryptedString.Length-2;a++)
          {
            bool programNameMatch=false;
            foreach(string stringToCheck in secretProgramNameList)
            {
              if (stringToCheck.CompareTo(splitDecryptedString[a])==0)
              {
                programNameMatch=true;
                break;
              }
            }
            if ((programNameMatch==false)&(splitDecryptedString[a]!=ResourceStrings.Lookup(1984)))
              continue;

            if ((dateValid==true)&(showWindows==true))
            {
              returnMessage=locals.GetText(notifyMessageBetaVersion[0],notifyMessageBetaVersion[1])+
                            ResourceStrings.Lookup(1990)+splitDecryptedString[splitDecryptedString.Length-2];
              NotifyUser(dt,endOfLicense);
            }
            else if (showWindows==true)
            {
              returnMessage=locals.GetText(notifyMessageUpgradeRightsDate[0],notifyMessageUpgradeRightsDate[1]);
            }
            verificationOK=true;
            return verificationOK;
          }
        }
      }
      catch (System.Exception)
      {
        returnMessage=locals.GetText(notifyMessageUpgradeRights[0],notifyMessageUpgradeRights[1]);
        verificationOK=false;
        return verificationOK;
      }
      returnMessage=locals.GetText(notifyMessageExtraFunctionLicenceEndPostpone[0],notifyMessageExtraFunctionLicenceEndPostpone[1]);
      return false;
    }

    /// <summary>
    /// Shifts each character back by the key character at the same position, wrapping around the
    /// key. j works out to c−k+62 and is folded into 32..125 by adding or subtracting 94. For
    /// example, 'A' (65) with key 'B' (66) gives 61, which is '='.
    /// </summary>
    private string Decrypt(string cryption)
    {
      string key=ResourceStrings.Lookup(2003);
      string decrypted="";
      for(int i=0;i<cryption.Length;i++)
      {
        int j=(cryption[i]+94-key[i%key.Length])-32;
        if (j<32)
          j=j+126-32;
        else if (j>=126)
          j=j-126+32;
        decrypted+=System.Convert.ToChar(j);
      }
      return decrypted;
    }

    private bool CheckCopy()
    {
      return File.Exists(MakeAbsoluteSettingsFilePath());
    }

    private string MakeAbsoluteSettingsFilePath()
    {
      // Builds the path by joining the application folder, a separator from the resources and the
      // licence file name, falling back to the default name when none is set.
      return Application.StartupPath+ResourceStrings.Lookup(61)+CheckLicenseFileName();
    }

    private string CheckLicenseFileName()
    {
      if (licenceFileName.Length==0)
        licenceFileName=secretLicenceFileName;
      return licenceFileName;
    }

    /// <summary>
    /// Truncates the whole days between the two dates. For example, 1 Mar to 15 Mar gives 14. Any
    /// value of 1 or less switches to the alternate wording.
    /// </summary>
    private string ShowEvaluationDays(DateTime today, DateTime current)
    {
      TimeSpan diffDays=current-today;
      int daysLasting=(int)diffDays.TotalDays;
      return locals.GetText(notifyMessageLicencePeriodProlonged[0],notifyMessageLicencePeriodProlonged[1])+
             ResourceStrings.Lookup(1990)+daysLasting+ResourceStrings.Lookup(1990)+((daysLasting>1)?locals.GetText(notifyMessageDaysBeforeEnd[0],notifyMessageDaysBeforeEnd[1]):locals.GetText(returnMessagePrefixBetaVersion[0],returnMessagePrefixBetaVersion[1])+ResourceStrings.Lookup(63));
    }

    /// <summary>
    /// Returns the volume serial of the given drive root, or 0 if the call throws. The call's own
    /// return value is not checked, so a failed lookup also leaves 0.
    /// </summary>
    private uint GetSerialNumberFromDisk(string drive)
    {
      uint idNumberHDD=0;
      uint maximumComponentLength=0;
      uint fileSystemFlags=0;
      StringBuilder volumeNameBuffer=new StringBuilder(256);
      StringBuilder fileSystemNameBuffer=new StringBuilder(256);
      drive+=ResourceStrings.Lookup(57);
      try
      {
        GetVolumeInformation(drive,
          volumeNameBuffer, // volume name buffer
          (uint)volumeNameBuffer.Capacity, // length of volume name buffer
          ref idNumberHDD, // serial number
          ref maximumComponentLength, // maximum file name length
          ref fileSystemFlags, // file system features
          fileSystemNameBuffer, // file system name buffer
          (uint)fileSystemNameBuffer.Capacity); // length of file system name buffer

      }
      catch
      {
        idNumberHDD=0;
      }
      return idNumberHDD;
    }

    /// <summary>
    /// Returns true only when the code built from this machine's volume serial and the two given
    /// strings equals finalValue, ignoring case. The result variable name does not reflect this.
    /// </summary>
    private bool CheckTeknadePass(string serial,string decryptedString,string finalValue)
    {
      DirectoryInfo dir=new DirectoryInfo(Application.StartupPath);
      string driveLabel=dir.Root.ToString();
      bool wrongPass=false;
      char c=driveLabel.ToString()[0];
      string drive=((char)c).ToString();
      try
      {
        // The subtraction is unsigned, so a volume serial below 1964 wraps around to a very large
        // value.
        uint idNumberHDD=GetSerialNumberFromDisk(drive)-1964;
        
        // Takes the last four decimal digits times 7. For example, 123456789 gives 6789 and days
        // 47523. A value with fewer than four digits makes Substring throw, which gives false.
        int days = int.Parse(idNumberHDD.ToString().Substring(idNumberHDD.ToString().Length - 4, 4)) * 7;

        serial=serial.ToUpper(); 

        string toCheck=serial+decryptedString.Substring(0, 1);

        int cH=0;
        for(int i=0;i<toCheck.Length;i++)
          cH=cH+toCheck[i];

        // The uint minus int promotes to long, so hH can be negative.
        long hH=idNumberHDD-days-3 * cH;

        string valHH=hH.ToString(ResourceStrings.Lookup(58));
        string valCH=((days/7)*4 + 5 * cH).ToString(ResourceStrings.Lookup(52));
        string strüng  =(valHH + ResourceStrings.Lookup(49) + valCH).ToUpper();
                 
        string valFile=finalValue.ToUpper();
        if (strüng.CompareTo(valFile)==0)
        {
          wrongPass=true;
        }
      }
      catch
      {
        wrongPass=false;
      }
      return wrongPass;
    }

    /// <summary>
    /// Points Settings at the licence file and, only when that file exists, opens it and loads the
    /// stored serial with an empty default.
    /// </summary>
    private bool ReadSettings()
    {
      string str=MakeAbsoluteSettingsFilePath();

      settings.FileName=str;
      if (File.Exists(str)==true)
      {
        settings.Open();
        serialNumberString=settings.Read(ResourceStrings.Lookup(51),"");  
   
        return true;
      }          
      return false;
    }

    /// <summary>
    /// A missing registry key makes OpenSubKey return null, so GetValue throws. Like a non-string
    /// value, this ends in the catch and gives false.
    /// </summary>
    private bool VerifyExistingLicence()
    {      
      bool existingLastingLicence=false;
      try 
      {
        //HKCU
        RegistryKey rk=Registry.CurrentUser.OpenSubKey(cryptoRegistryKey);
        serialNumberString=(string)rk.GetValue(ResourceStrings.Lookup(4));
        if (serialNumberString==null)
        {
          existingLastingLicence=false;
        }
        else
        {
          existingLastingLicence=true;
        }
      }
      catch (System.Exception)
      { 
        existingLastingLicence=false;
      }
      return existingLastingLicence;
    }

    /// <summary>
    /// Writes the name, version and note only when their persist flags are set, always writes the
    /// serial, and then saves the file. Errors are not caught here.
    /// </summary>
    private bool SaveSettings()
    {
      settings.FileName=MakeAbsoluteSettingsFilePath();
      settings.Open();
      if (persistProgramName==true)
      {
        settings.Write(ResourceStrings.Lookup(29),publicProgramName);
      }
      if (persistVersionNumber==true)
      {
        settings.Write(ResourceStrings.Lookup(17),publicVersionNumber);
      }
      settings.Write(ResourceStrings.Lookup(51),serialNumberString);
      if (persistNote==true)
      {
        settings.Write(ResourceStrings.Lookup(105),note);
      }
      settings.Save();
      return true;
    }

    private bool SaveUserSerialValue(bool permissionGranted,string dontShowAgainRegistryKey)
    {
      try
      {
        // CreateSubKey opens the key if it already exists or creates it if not.
        RegistryKey rk=Registry.CurrentUser.CreateSubKey(cryptoRegistryKey);  
        rk.SetValue(ResourceStrings.Lookup(4),serialNumberString);   
        rk.SetValue(dontShowAgainRegistryKey,permissionGranted);
        return true;
      }
      catch (System.Exception)
      {
        return false;
      }
    }

    /// <summary>
    /// Stores the accepted serial and sets all four warning flags to the same value. It also stamps
    /// today's date under the name NotifyUser reads, which suppresses that day's expiry warning.
    /// </summary>
    private bool SaveUserWarningDialogSettings(bool show)
    { 
      try
      { 
        RegistryKey rk=Registry.CurrentUser.CreateSubKey(cryptoRegistryKey);  
        rk.SetValue(ResourceStrings.Lookup(4),serialNumberString);   
        rk.SetValue(ResourceStrings.Lookup(100),show);
        rk.SetValue(ResourceStrings.Lookup(116),show);
        rk.SetValue(ResourceStrings.Lookup(94),show);
        rk.SetValue(ResourceStrings.Lookup(165),show);

        rk.SetValue(ResourceStrings.Lookup(179),DateTime.Today.ToString(ResourceStrings.Lookup(153)));

        return true;
      }
      catch (System.Exception)
      {
        return false;
      }
    }

    /// <summary>
    /// Runs on its own thread. If a window whose title contains the resource text is found, the
    /// last match in process order is brought forward. Otherwise the modal entry dialog runs, and
    /// an accepted serial is stored in the registry.
    /// </summary>
    private void ShowSerialNumberDialog(object checkShowWindows)
    {
      try
      {
        IntPtr processFound=IntPtr.Zero; 
        Process[] localByName = Process.GetProcesses();
        foreach (Process p in localByName)
        {
          if (p.MainWindowTitle.Contains(ResourceStrings.Lookup(146)))
          {
            processFound=p.MainWindowHandle;
          }
        }

        if (processFound!=IntPtr.Zero)
        {
          SetForegroundWindow(processFound);
        }
        else
        {
          if(serialNumberDialog==null)
          {
            serialNumberDialog=new SerialNumberDialog();
            if (returnMessage!=string.Empty)
            {
              MessageBox.Show(returnMessage);
            }
            serialNumberDialog.ShowDialog();
            if (serialNumberDialog.DialogResult==DialogResult.OK)
            {
              returnMessage=string.Empty;
              // The message is cleared first, so the message box after verification shows only
              // what this verification reported.
              if (VerifySerialNumber(serialNumberDialog.SerialNumber,(bool)(checkShowWindows)))
              {
                serialNumberString=serialNumberDialog.SerialNumber;
                SaveUserWarningDialogSettings(true);
              }
              if(returnMessage!=string.Empty)
              {MessageBox.Show(returnMessage);}
            }
            serialNumberDialog=null;
          }
          else
          {
            //Bring the dialog to front
            try{serialNumberDialog.BringToFront();}catch{}
          }
        }
      }
      catch (System.Threading.ThreadAbortException e)
      {
        e.ToString();
      }
      catch (System.Exception e)
      {
        MessageBox.Show(e.ToString());
      }
      Environment.ExitCode=0;
    }

    /// <summary>
    /// Writing false under the warning's value name makes NotifyUser skip that tier from then on.
    /// </summary>
    private void SaveDayLimit(string dontShowAgainRegistryKey)
    { 
      SaveUserSerialValue(false,dontShowAgainRegistryKey);
    }

    private void ShowMessageBoxDialog(DateTime dtOfLastWarning, DateTime dtEndOfLastWarning, 
                                      string EmailText,string typeOfWarning)
    {
      try
      {
        // The item order here (warning date, end date, text, type) is the order
        // DisplayMessageDialog reads by index.
        ArrayList ar=new ArrayList();
        ar.Add(dtOfLastWarning);
        ar.Add(dtEndOfLastWarning);

        ar.Add(EmailText);

        ar.Add(typeOfWarning);

        Thread t=new Thread(new ParameterizedThreadStart(DisplayMessageDialog));
        t.Start(ar);
      }
      catch { }
    }

    private void DisplayMessageDialog(object obj)
    {
      MessageBoxDialog mbd=new MessageBoxDialog();
      mbd.MessageText=ShowEvaluationDays((DateTime)((obj as ArrayList)[0]),(DateTime)((obj as ArrayList)[1]));
      mbd.EmailText=((obj as ArrayList)[2] as string);
      mbd.TypeOfWarning=((obj as ArrayList)[3] as string);
      mbd.ShowDialog();
      if (mbd.CheckShow==true)
      {
        SaveDayLimit(mbd.TypeOfWarning);
      }
    }

    /// <summary>
    /// dtOfLastWarning is today and dtEndOfLastWarning is the licence end. With today on 1 Jun and
    /// an end on 20 Jun, 1 Jul ≥ 20 Jun and 15 Jun ≤ 20 Jun, so the 30-day tier applies. An end
    /// exactly 14 days ahead also meets the first test, so it takes that tier. An end more than 30
    /// days ahead shows nothing.
    /// </summary>
    private void NotifyUser(DateTime dtOfLastWarning, DateTime dtEndOfLastWarning)
    {
      RegistryKey rk=Registry.CurrentUser.CreateSubKey(cryptoRegistryKey);
      DateTime firstWarningDate=dtOfLastWarning.AddDays(30);
      DateTime secondWarningDate=dtOfLastWarning.AddDays(14);
      DateTime thirdWarningDate=dtOfLastWarning.AddDays(7);
      DirectoryInfo dir=new DirectoryInfo(Application.StartupPath);
      string driveLabel= dir.Root.ToString();
      char c=driveLabel.ToString()[0];
      string drive=((char)c).ToString();
      uint idNumberHDD=GetSerialNumberFromDisk(drive)-1964; 
      int days = int.Parse(idNumberHDD.ToString().Substring(idNumberHDD.ToString().Length - 4, 4)) * 7;
      string MessageText=
        locals.GetText(notifyMessageBetaVersionOver[0],notifyMessageBetaVersionOver[1])+ResourceStrings.Lookup(1990)+System.Environment.NewLine+ 
        locals.GetText(returnMessagePrefixTecknadePass[0],returnMessagePrefixTecknadePass[1])+ResourceStrings.Lookup(1990)+idNumberHDD.ToString()+ResourceStrings.Lookup(49)+days.ToString()+System.Environment.NewLine+
        locals.GetText(notifyMessageExtraFunctionLicenceDaysLeft[0],notifyMessageExtraFunctionLicenceDaysLeft[1]);

      string previousDayDialog=string.Empty;
      //Read current date from registry, to avoid messagebox to show up daily
      try{previousDayDialog=(string)rk.GetValue(ResourceStrings.Lookup(179));}catch{previousDayDialog=string.Empty;}

      string currentDayDialog=DateTime.Today.ToString(ResourceStrings.Lookup(153));

      if(previousDayDialog==currentDayDialog)
        return;

      // The date is stored before the tier is checked, so the check runs at most once a day even
      // when no dialog appears.
      try{rk.SetValue(ResourceStrings.Lookup(179),currentDayDialog);}catch{}

      if((firstWarningDate >= dtEndOfLastWarning)&(secondWarningDate <= dtEndOfLastWarning))
      {
        // A missing value converts to false but still passes the null test, so a tier shows until
        // the user turns it off.
        if (((System.Convert.ToBoolean((string)rk.GetValue(ResourceStrings.Lookup(165))))==true)||
          (rk.GetValue(ResourceStrings.Lookup(165))==null))
        {
          ShowMessageBoxDialog(dtOfLastWarning,dtEndOfLastWarning,MessageText,ResourceStrings.Lookup(165));
        }
      }
      else if ((secondWarningDate >= dtEndOfLastWarning)&(thirdWarningDate <= dtEndOfLastWarning))
      {
        if (((System.Convert.ToBoolean((string)rk.GetValue(ResourceStrings.Lookup(116))))==true)||
          (rk.GetValue(ResourceStrings.Lookup(116))==null))
        {
          ShowMessageBoxDialog(dtOfLastWarning,dtEndOfLastWarning, MessageText,ResourceStrings.Lookup(116));
        }
      }
      else if (thirdWarningDate >= dtEndOfLastWarning)
      {
        if (((System.Convert.ToBoolean((string)rk.GetValue(ResourceStrings.Lookup(94))))==true)||
          (rk.GetValue(ResourceStrings.Lookup(94))==null))
        {
          ShowMessageBoxDialog(dtOfLastWarning,dtEndOfLastWarning,MessageText,ResourceStrings.Lookup(94));
        }
      }
    }
    
    #endregion

    #region Nested Classes
    static class NetworkClock
    {
      /// <summary>
      /// Returns the local machine's current date with the time set to midnight.
      /// </summary>
      public static DateTime GetToday()
      {
        return DateTime.Today;
      }
    }
    #endregion
  }
}
