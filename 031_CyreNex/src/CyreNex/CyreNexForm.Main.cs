namespace CyreNex
{
    using System.Collections.Generic;

    using pelnovel;

    /// <summary>
    /// The main part of the plug-in dialog. Its controls are not in the project: the dialog keeps
    /// the values that the configuration workbook and the running plug-in send it, and the
    /// critical flags the wall build reports per board layer.
    /// </summary>
    public partial class CyreNexForm
    {
        /// <summary>
        /// The localization of the dialog texts.
        /// </summary>
        public CSLocalization csLocalization;

        /// <summary>
        /// The critical opening lengths by board layer, as the last build reported them.
        /// </summary>
        public readonly Dictionary<int, List<CriticalFlag>> Flags = new Dictionary<int, List<CriticalFlag>>();

        public List<int> BoardLayers { get; private set; }

        public string WallAssemblyName { get; private set; }

        public List<string> FrameValues { get; private set; }

        public List<double> Frame2Values { get; private set; }

        public List<string> ProfileValues { get; private set; }

        public List<string> PlateValues { get; private set; }

        public List<string> InsulationValues { get; private set; }

        public int CreateInsulation { get; private set; }

        public List<string> Resistances { get; private set; }

        public CyreNexForm()
        {
            InitializeComponent();
            csLocalization = new CSLocalization(EmbeddedStringTable.GetString(23609));
            InitializeForm();
            // The plug-in reaches the open dialog through Between.
            new Between(this);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.Name = "CyreNexForm";
            this.ResumeLayout(false);
        }

        public void SetFlag(int layer, List<CriticalFlag> critFlags)
        {
            Flags[layer] = critFlags;
        }

        public void ClearFlags()
        {
            Flags.Clear();
        }

        public void SetBoardLayers(List<int> value, string wallAssemblyName)
        {
            BoardLayers = value;
            WallAssemblyName = wallAssemblyName;
        }

        public void SetFrameValues(List<string> value)
        {
            FrameValues = value;
        }

        public void SetFrame2Values(List<double> value)
        {
            Frame2Values = value;
        }

        public void SetProfileValue(List<string> value)
        {
            ProfileValues = value;
        }

        public void SetPlateValue(List<string> value)
        {
            PlateValues = value;
        }

        public void SetInsulationValues(List<string> value, int createInsulation)
        {
            InsulationValues = value;
            CreateInsulation = createInsulation;
        }

        public void SetResistences(List<string> value)
        {
            Resistances = value;
        }
    }
}
