/*
 * Part of a Tekla Structures plugin dialog form. One method sets which head-dimension input boxes
 * can be edited, and the other releases the form's components when it is disposed.
 */
namespace CS_Sigma_Connection_Both_Sides_Net_m113
{
    public partial class MainForm : Tekla.Structures.Dialog.PluginFormBase
    {
        /// <summary>
        /// Turns on every upper-head box and turns off every lower-head box, so only the upper-head
        /// dimensions can be edited. Calling it again gives the same state.
        /// </summary>
        private void radio_toggle_haunch_details()
        {
            this.box_upper_head_size.Enabled = true;
            this.box_upper_head_B.Enabled = true;
            this.box_upper_head_D.Enabled = true;
            this.box_upper_head_D9.Enabled = true;
            this.box_upper_head_D5.Enabled = true;
            this.box_upper_head_D1.Enabled = true;
            this.box_upper_head_D3.Enabled = true;
            this.box_upper_head_B1.Enabled = true;
            this.box_lower_head_D3.Enabled = false;
            this.box_lower_head_B1.Enabled = false;
            this.box_lower_head_D1.Enabled = false;
            this.box_lower_head_D5.Enabled = false;
            this.box_lower_head_D9.Enabled = false;
            this.box_lower_head_D.Enabled = false;
            this.box_lower_head_B.Enabled = false;
            this.box_lower_head_size.Enabled = false;
        }

        protected override void Dispose(bool disposing)
        {
            bool flag = disposing;
            // The components are released only on an explicit Dispose, not during finalization.
            if (flag)
            {
                bool flag2 = this.components != null;
                // The null check skips forms that have no designer components.
                if (flag2)
                {
                    this.components.Dispose();
                }
            }
            // The base class cleanup runs in both cases.
            base.Dispose(disposing);
        }
    }
}
