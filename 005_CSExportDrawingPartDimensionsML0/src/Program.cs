/*
 * Runs MainDialog as the program's window until that window closes.
 */
using System;
using System.Windows.Forms;

namespace CS_Export_Drawing_Part_Dimensions_ML097
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new MainDialog());
        }
    }
}
