/*
 * Remembers where a form was placed and puts it back there next time, keeping the position under
 * the current user's registry. The subkey comes from the form's type name, and each position is
 * saved as an offset from its screen's top-left corner together with that screen's device name.
 * Position is saved on Deactivate and FormClosed and restored on Load. LocationChanged keeps both
 * the current and previous location and window state, so a minimized form still saves its earlier
 * place. The size can optionally be locked.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;
using Tekla.Structures.Dialog;

namespace pelnovel
{
    public class UIPosition
    {
        const string key = "SOFTWARE\\Tekla\\RENVARIO";
        /// <summary>
        /// formWindowState and lsat hold the latest window state and location; savedWindowState and
        /// resizableFormSize hold the values from the change before it.
        /// </summary>
        Enum formWindowState;
        Form dialog;
        Point lsat;
        string path;
        Point resizableFormSize;
        Enum savedWindowState;

        public UIPosition(Form dialog, bool enambleFixedSize = true)
            : this()
        {
            this.dialog = dialog;
            FindPath();
            dialog.FormClosed += Form_Closed;
            dialog.Load += Load;
            dialog.Deactivate += Deactivate;
            dialog.LocationChanged += LocationChanged;
            if (enambleFixedSize)
            { FixSize(); }
        }

        UIPosition()
        {
            path = string.Empty;
            dialog = null;
            lsat = new Point();
            resizableFormSize = new Point();
        }

        private void Deactivate(object s, EventArgs e)
        { SavePosition(); }

        private void Form_Closed(object s, FormClosedEventArgs e)
        { SavePosition(); }

        void FindPath()
        {
            string temp = string.Empty;
            if (dialog != null)
            {
                temp = dialog.TopLevelControl.ToString();
            }
            // Form.ToString gives the type name followed by a comma and the caption, so only the
            // type name is kept and the key does not depend on the caption.
            path = temp.Split(new char[] { ',' })[0];
        }

        private void LocationChanged(object s, EventArgs e)
        {
            // Minimizing moves the form and raises this event, so the previous location kept here
            // is the one it had before minimizing.
            resizableFormSize = lsat;
            savedWindowState = formWindowState;
            if (dialog != null)
            {
                lsat = dialog.Location;
                formWindowState = dialog.FindForm().WindowState;
            }
        }

        private void Load(object s, EventArgs e)
        {
            LoadPosition();
            if (dialog != null)
            {
                savedWindowState = dialog.FindForm().WindowState;
                formWindowState = dialog.FindForm().WindowState;
            }
        }

        bool GetRegistratyKeyStorageValues(string path, ref Point win, ref string deviceName)
        {
            bool result = false;
            try
            {
                RegistryKey registryKey;
                registryKey = Registry.CurrentUser.OpenSubKey(key + path);
                if (registryKey == null)
                {
                    return false;
                }
                // A missing or non-integer value throws and the catch returns false; win may
                // already be partly changed by then.
                win.X = (int)registryKey.GetValue("X");
                win.Y = (int)registryKey.GetValue("Y");
                deviceName = (string)registryKey.GetValue("DEVICENAME");
                if (deviceName == null)
                {
                    return false;
                }
                result = true;
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }

        void SavePosition()
        {
            bool isDialogPosition = false;
            if (dialog != null)
            {
                // When the form is minimized, the previous location is saved instead, and nothing
                // is saved if there is none or the previous state was minimized too.
                isDialogPosition = dialog.FindForm().WindowState == System.Windows.Forms.FormWindowState.Minimized;
            }
            Screen screen;
            Point point;
            screen = Screen.PrimaryScreen;
            if (dialog != null)
            {
                screen = Screen.FromControl(dialog);
            }
            point = default(Point);
            if (isDialogPosition)
            {
                if (resizableFormSize.IsEmpty || Equals(savedWindowState, System.Windows.Forms.FormWindowState.Minimized))
                {
                    return;
                }
                // Stored values are offsets from the screen's bounds: on a screen whose left edge
                // is 1920, a form at X 2020 is saved as 100.
                point = new Point(resizableFormSize.X - screen.Bounds.Left, resizableFormSize.Y - screen.Bounds.Top);
            }
            else
            {
                if (dialog != null)
                {
                    point = new Point(dialog.Location.X - screen.Bounds.Left, dialog.Location.Y - screen.Bounds.Top);
                }
            }
            Write(path, point, screen);
        }

        bool Write(string path, Point win, Screen screen)
        {
            bool result = false;
            try
            {
                RegistryKey registryKey;
                // CreateSubKey opens the key or creates it; a failure is swallowed, and
                // SavePosition ignores the false result.
                registryKey = Registry.CurrentUser.CreateSubKey(key + path);
                registryKey.SetValue("X", win.X);
                registryKey.SetValue("Y", win.Y);
                registryKey.SetValue("DEVICENAME", screen.DeviceName);
                result = true;
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }

        void LoadPosition()
        {
            Screen[] allScreens = System.Windows.Forms.Screen.AllScreens;
            if (allScreens.Length < 1)
            {
                return;
            }
            int primaryMouthZ = Screen.PrimaryScreen.WorkingArea.Height;
            int primaryMouthX = Screen.PrimaryScreen.WorkingArea.Width;
            Screen usedScreen = Screen.PrimaryScreen;
            int hideWindowKoefX = 5;
            int hideWindowKoefY = 20;
            // The fallback place is a fifth of the primary working area on each axis, so 1920 by
            // 1040 gives (384, 208).
            Point win = new Point(primaryMouthX / hideWindowKoefX, primaryMouthZ / hideWindowKoefX);
            Point tempWin = new Point(primaryMouthX / hideWindowKoefX, primaryMouthZ / hideWindowKoefX);
            string staredScreenName = string.Empty;
            bool result = GetRegistratyKeyStorageValues(path, ref win, ref staredScreenName);
            if (result)
            {
                bool isScreenAvalible = false;
                // Stored coordinates are used only when their screen is still attached; otherwise
                // the fallback place is kept.
                foreach (Screen s in allScreens)
                {
                    if (s.DeviceName.Equals(staredScreenName))
                    {
                        isScreenAvalible = true;
                        primaryMouthZ = s.WorkingArea.Height;
                        primaryMouthX = s.WorkingArea.Width;
                        usedScreen = s;
                        tempWin = win;
                    }
                }
                if (!isScreenAvalible)
                {
                    staredScreenName = allScreens[0].DeviceName;
                }
                // An X past the working width minus 20 is pulled back so the form's right edge
                // meets the working area's right edge, and an X below -20 becomes 0; Y is handled
                // the same way with the height. With width 1920, X 1910 becomes 1920 minus the
                // form width.
                if (tempWin.X > primaryMouthX - hideWindowKoefY)
                {
                    if (dialog != null)
                    {
                        tempWin.X = primaryMouthX - dialog.Width;
                    }
                }
                else if (tempWin.X < (0 - hideWindowKoefY))
                {
                    tempWin.X = 0;
                }
                if (tempWin.Y > primaryMouthZ - hideWindowKoefY)
                {
                    if (dialog != null)
                    {
                        tempWin.Y = primaryMouthZ - dialog.Height;
                    }
                }
                else if (tempWin.Y < (0 - hideWindowKoefY))
                {
                    tempWin.Y = 0;
                }
            }
            // The offset is converted back to desktop coordinates using the screen bounds it was
            // saved against.
            tempWin.X = tempWin.X + usedScreen.Bounds.Left;
            tempWin.Y = tempWin.Y + usedScreen.Bounds.Top;
            if (dialog != null)
            {
                // Setting Location raises LocationChanged, and the Load handler then sets both
                // window-state fields afresh.
                dialog.Location = tempWin;
            }
        }

        void FixSize()
        {
            if (dialog != null)
            {
                // Equal minimum and maximum sizes stop the user from resizing the form, holding it
                // at the size it has when UIPosition is built.
                dialog.MinimumSize = dialog.Size;
                dialog.MaximumSize = dialog.Size;
            }
        }
    }
}
