/*
 * Holds supporting members of MainDialog: a delegate for closing the dialog, a helper that writes
 * text to the part label, and small structs that pair drawing views with parts, dimension points
 * with a grid direction, and two lead lines.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using Tekla.Structures.Datatype;
using TSM=Tekla.Structures.Model;
using TSD=Tekla.Structures.Drawing;

using Tekla.Structures;
using Tekla.Structures.Dialog.UIControls;

using Tekla.Structures.Drawing.UI;

namespace RenraVan
{
	public partial class MainDialog : Tekla.Structures.Dialog.ApplicationFormBase
	{
		/// <summary>
		/// closeDialogDelegate must be assigned before this runs, because invoking a null delegate
		/// throws.
		/// </summary>
		private void InvokeCloseDialog()
		{
			this.closeDialogDelegate();
		}
		public CloseDialog closeDialogDelegate;

		public delegate void CloseDialog();

		private sealed class LabelTextUpdater
		{
			public MainDialog Owner;
			public string Text;

			/// <summary>
			/// Owner and Text must both be set before calling.
			/// </summary>
			internal void ApplyText()
			{
				Owner.partTranLabel.Text = Text;
			}
		}
		
		public struct ViewParts
		{
			public TSD.View view;
			public List<PartTypes> partsList;
		}
		public struct PartTypes
		{
			public TSD.Part drawingPart;
			public TSM.Part modelPart;
		}

		public struct CombinedDimension
		{
			public TSD.PointList pointList;
			public Constants.gridDirectionType gridType;
			public int listIndex;
		}
		
		public struct NeighbourItem
		{
			public Tekla.Structures.Geometry3d.Line leadLine;
			public Tekla.Structures.Geometry3d.Line leadLine2;
		}

		/// <summary>
		/// Static, so one value is shared by every MainDialog instance.
		/// </summary>
		public static string prefixItems = "";
		public static string suffixItems = "";
	}
}
