// Stand-in for the Tekla Structures API: what the kinds of welds share - the weld symbol above and
// below the reference line, its type, size, angle, contour, finish, intermittence, and where it is
// made. The settings are stored with the weld in model.xml.
using System.Xml.Linq;

namespace Tekla.Structures.Model
{
    public abstract class BaseWeld : ModelObject
    {
        public enum WeldTypeEnum
        {
            WELD_TYPE_NONE,
            WELD_TYPE_FILLET,
            WELD_TYPE_BEVEL_GROOVE_SINGLE_V_BUTT,
            WELD_TYPE_BEVEL_GROOVE_SINGLE_BEVEL_BUTT,
            WELD_TYPE_SQUARE_GROOVE_SQUARE_BUTT,
            WELD_TYPE_SINGLE_V_BUTT_WITH_BROAD_ROOT_FACE,
            WELD_TYPE_SINGLE_BEVEL_BUTT_WITH_BROAD_ROOT_FACE,
            WELD_TYPE_U_GROOVE_SINGLE_U_BUTT,
            WELD_TYPE_J_GROOVE_J_BUTT,
            WELD_TYPE_FLARE_V_GROOVE,
            WELD_TYPE_FLARE_BEVEL_GROOVE,
            WELD_TYPE_EDGE_FLANGE,
            WELD_TYPE_CORNER_FLANGE,
            WELD_TYPE_PLUG,
            WELD_TYPE_BEVEL_BACKING,
            WELD_TYPE_SPOT,
            WELD_TYPE_SEAM,
            WELD_TYPE_SLOT,
            WELD_TYPE_PARTIAL_PENETRATION_SINGLE_BEVEL_BUTT_PLUS_FILLET,
            WELD_TYPE_PARTIAL_PENETRATION_SQUARE_GROOVE_PLUS_FILLET,
            WELD_TYPE_MELT_THROUGH,
            STEEP_FLANKED_BEVEL_GROOVE_SINGLE_V_BUTT,
            STEEP_FLANKED_BEVEL_GROOVE_SINGLE_BEVEL_BUTT,
            EDGE_WELD,
            ISO_SURFACING,
            FOLD,
            INCLINED,
            WELD_TYPE_STEEP_FLANKED_BEVEL_GROOVE_SINGLE_V_BUTT = STEEP_FLANKED_BEVEL_GROOVE_SINGLE_V_BUTT,
            WELD_TYPE_STEEP_FLANKED_BEVEL_GROOVE_SINGLE_BEVEL_BUTT = STEEP_FLANKED_BEVEL_GROOVE_SINGLE_BEVEL_BUTT,
            WELD_TYPE_EDGE = EDGE_WELD,
            WELD_TYPE_ISO_SURFACING = ISO_SURFACING,
            WELD_TYPE_FOLD = FOLD,
            WELD_TYPE_INCLINED = INCLINED,
        }

        /// <summary>Contour of the weld face; callers give the index of a dialog list.</summary>
        public enum WeldContourEnum
        {
        }

        /// <summary>Finish of the weld; callers give the index of a dialog list.</summary>
        public enum WeldFinishEnum
        {
        }

        public enum WeldIntermittentTypeEnum
        {
            CONTINOUS,
            CHAIN_INTERMITTENT,
            STAGGERED_INTERMITTENT,
            CONTINUOUS = CONTINOUS,
            INTERMITTENT = CHAIN_INTERMITTENT,
        }

        /// <summary>
        /// This stub defines only the minus X and plus Z positions, while Tekla's enum also has
        /// plus X and the plus and minus Y and minus Z positions.
        /// </summary>
        public enum WeldPositionEnum
        {
            WELD_POSITION_MINUS_X,
            WELD_POSITION_PLUS_Z,
        }

        public string ReferenceText { get; set; } = string.Empty;

        public WeldTypeEnum TypeAbove { get; set; }

        public WeldTypeEnum TypeBelow { get; set; }

        public double AngleAbove { get; set; }

        public double AngleBelow { get; set; }

        public WeldContourEnum ContourAbove { get; set; }

        public WeldContourEnum ContourBelow { get; set; }

        public WeldFinishEnum FinishAbove { get; set; }

        public WeldFinishEnum FinishBelow { get; set; }

        public double LengthAbove { get; set; }

        public double LengthBelow { get; set; }

        public double PitchAbove { get; set; }

        public double PitchBelow { get; set; }

        public double RootFaceAbove { get; set; }

        public double RootFaceBelow { get; set; }

        public double EffectiveThroatAbove { get; set; }

        public double EffectiveThroatBelow { get; set; }

        public double RootOpeningAbove { get; set; }

        public double RootOpeningBelow { get; set; }

        public bool AroundWeld { get; set; }

        public bool ShopWeld { get; set; }

        public bool ConnectAssemblies { get; set; }

        public WeldIntermittentTypeEnum IntermittentType { get; set; }

        public WeldPositionEnum Position { get; set; }

        internal override void Read(XElement element)
        {
            PlainProperties.Read(this, element);
        }

        internal override void Write(XElement element)
        {
            PlainProperties.Write(this, element);
        }
    }
}
