using System.Windows.Forms;

namespace CS_Exchange_Coordinate_Points_m003
{
    /// <summary>
    /// The program's window, shown over the host's main window. Its contents are not in the
    /// project; it opens empty.
    /// </summary>
    public class Form1 : Form
    {
        public Form1()
        {
            this.Text = "CS Exchange Coordinate Points m003";
        }
    }
}
