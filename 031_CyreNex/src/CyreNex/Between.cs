namespace CyreNex
{
    using System.Collections.Generic;

    /// <summary>
    /// The between.
    /// </summary>
    public class Between
    {
        /// <summary>
        /// The parent form.
        /// </summary>
        private static CyreNexForm parentForm;

        /// <summary>
        /// Initializes a new instance of the <see cref="Between"/> class.
        /// </summary>
        /// <param name="form">
        /// The form.
        /// </param>
        public Between(CyreNexForm form)
        {
            // The form is held in a static field, so the most recently constructed Between wins
            // and every static call below forwards to that one form. Calling any of them before a
            // Between has been created throws a null reference exception.
            parentForm = form;
        }

        /// <summary>
        /// The set flag.
        /// </summary>
        /// <param name="layer">
        /// The layer.
        /// </param>
        /// <param name="critFlags">
        /// The crit flags.
        /// </param>
        public static void SetFlag(int layer, List<CriticalFlag> critFlags)
        {
            // The layer and its list of critical opening lengths are passed through unchanged; any
            // checking happens in the form.
            parentForm.SetFlag(layer, critFlags);
        }

        /// <summary>
        /// The clear flag.
        /// </summary>
        public static void ClearFlag()
        {
            // Clears all flags on the form, not just those of one layer.
            parentForm.ClearFlags();
        }

        /// <summary>
        /// The set board layers.
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <param name="wallAssemblyName">
        /// The wall assembly name.
        /// </param>
        public static void SetBoardLayers(List<int> value, string wallAssemblyName)
        {
            // The layer list goes with the wall assembly name so the form can tie the board layers
            // to that assembly.
            parentForm.SetBoardLayers(value, wallAssemblyName);
        }

        /// <summary>
        /// The set frame values.
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        public static void SetFrameValues(List<string> value)
        {
            parentForm.SetFrameValues(value);
        }

        /// <summary>
        /// The set profile value.
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        public static void SetProfileValue(List<string> value)
        {
            parentForm.SetProfileValue(value);
        }

        /// <summary>
        /// The set plate value.
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        public static void SetPlateValue(List<string> value)
        {
            parentForm.SetPlateValue(value);
        }

        /// <summary>
        /// The set insulation values.
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <param name="createInsulation">
        /// The create Insulation.
        /// </param>
        public static void SetInsulationValues(List<string> value, int createInsulation)
        {
            // createInsulation travels separately from the value list, so both must be sent
            // together for the form to know whether insulation is to be made.
            parentForm.SetInsulationValues(value, createInsulation);
        }

        /// <summary>
        /// The set resistences.
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        public static void SetResistences(List<string> value)
        {
            parentForm.SetResistences(value);
        }

        /// <summary>
        /// The set frame 2 values.
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        public static void SetFrame2Values(List<double> value)
        {
            // Unlike the other setters this one takes numbers rather than strings, so no parsing
            // is needed on this path.
            parentForm.SetFrame2Values(value);
        }
    }
}
