namespace CS_Garsaza_sockets_Net_m083
{
    /// <summary>
    /// The plug-in's dialog values as BeamBuilder reads them. The plug-in class that binds them to
    /// its attributes is not in the project, so the fields carry no attribute names.
    /// </summary>
    public class StructuresData
    {
        public int BoxModel;
        public string BoxName;
        public string BoxMaterial;
        public double BoxDiameter;
        public double BoxHeight;
        public double BoxWidth;
        public double BoxDepth;
        public double BoxThickness;
        public double BoxPosition;
        public double OffsetZ;
        public string Zone;

        public int TubeBeneath;
        public int TubeAbove;
        public string TubeName;
        public string TubeMaterial;
        public double TubeDiameter;
        public double OffsetBeneath;
        public double OffsetAbove;

        public int MillBeneath;
        public int MillBeneathType;
        public string MillBeneathName;
        public double MillBeneathTolerance;
        public int MillAbove;
        public int MillAboveType;
        public string MillAboveName;
        public double MillAboveTolerance;
        public int MillBox;
        public string MillBoxName;
        public double MillTolerance;

        /// <summary>
        /// Names and materials of the element's beams and contour plates that are left out, as
        /// lists split by SplitAndTrim.
        /// </summary>
        public string BeamNamesToExclude;
        public string BeamMaterialsToExclude;
        public string CPNames2Excl;
        public string CPMats2Excl;

        public double weldingSizeAbove;
        public double weldingSizeBelow;
        public int weldingTypeAbove;
        public int weldingTypeBelow;
        public double weldingAngleAbove;
        public double weldingAngleBelow;
        public int weldingContourAbove;
        public int weldingContourBelow;
        public int weldingFinishAbove;
        public int weldingFinishBelow;
        public double weldingLengthAbove;
        public double weldingLengthBelow;
        public double weldingPitchAbove;
        public double weldingPitchBelow;
        public int weldingEdge;
        public int weldingShop;
        public int weldingStitch;
        public double weldingRFT;
        public double weldingEfThroat;
        public double weldingRootOpening;
        public int weldingConnect;
        public string weldingText;
    }
}
