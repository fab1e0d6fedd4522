/*
 * Nests in the plugin form a small helper that keeps one control and checks whether another
 * control has the same Name.
 */
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Tekla.Structures.Dialog;
using Tekla.Structures.Dialog.UIControls;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;
using Tekla.Structures.Plugins;
using Tekla.Structures;
using Tekla.Structures.Catalogs;
using Tekla.Structures.Drawing;
using DataType = Tekla.Structures.Datatype;
using TS = Tekla.Structures;

namespace CS_Plaster_board_pre_estimation_Net_m098
{
	public partial class CSPlasterboardpreestimationNetm098Form : PluginFormBase
	{
		private sealed class ControlNameMatcher
		{
			/// <summary>
			/// Must be assigned before MatchesName runs, or that call throws.
			/// </summary>
			public System.Windows.Forms.Control TargetControl;

			public ControlNameMatcher()
			{
			}

			internal bool MatchesName(System.Windows.Forms.Control control)
			{
				// Compares names only, so two different controls with equal names count as a
				// match.
				return TargetControl.Name == control.Name;
			}
		}
	}
}
