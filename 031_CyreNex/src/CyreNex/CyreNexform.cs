/*
 * Two small nested holders each keep a combo box and one value, and write that value to the box
 * when their Apply method runs. Both fields must be set before Apply is called, or the combo box
 * reference is null.
 */
using System.Windows.Forms;

using Tekla.Structures.Dialog;
using Tekla.Structures.Dialog.UIControls;
using pelnovel;
using Tekla.Structures.Model;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Plugins;

namespace CyreNex
{
	public partial class CyreNexForm : PluginFormBase
	{
        private sealed class ImageListBinder
        {
            public ImageListComboBox comboBox;
            public System.Windows.Forms.ImageList imageList;
            public ImageListBinder()
            {
            }
            public void ApplyImageList()
            {
                comboBox.ImageList = imageList;
            }
        }
        private sealed class SelectedIndexBinder
        {
            public ImageListComboBox comboBox;
            public int selectedIndex;
            public SelectedIndexBinder()
            {
            }
            public void ApplySelectedIndex()
            {
                comboBox.SelectedIndex = selectedIndex;
            }
        }
	}
}
