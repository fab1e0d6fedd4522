// Stand-in for the Tekla Structures API: a combo box whose items show the images of an image list.
using System.Windows.Forms;

namespace Tekla.Structures.Dialog.UIControls
{
    public class ImageListComboBox : ComboBox
    {
        public ImageList ImageList { get; set; }
    }
}
