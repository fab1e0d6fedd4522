using System.Collections.Generic;

using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Plugins;

namespace RaltaVia
{
    /// <summary>
    /// The plug-in's settings as Run reads them: the dialog values of StructuresData, with the
    /// fields the dialog left empty (the host's empty values) replaced by defaults, and the model.
    /// </summary>
    public class BeamSettings
    {
        #region Fields

        private PluginBase _Plugin;
        private StructuresData _Data;

        public Model _Model;
        public bool _UsePlaneFromInput;

        public string _ProfileSL, _ProfileSH, _MaterialSL, _MaterialSH, _PartNameSL, _PartNameSH, _PartClassSL, _PartClassSH;
        public string _PartPrefixSL, _PartPrefixSH, _AssemblyPrefixSL, _AssemblyPrefixSH, _TextWeld;
        public int _PartNumberSL, _PartNumberSH, _AssemblyNumberSL, _AssemblyNumberSH;
        public int _TypeStrokaUp, _TypeStrokaDw, _ContourUp, _ContourDw, _FinishUp, _FinishDw;
        public int _IsIntermittentType, _KoeffBonding, _Around, _ShopOrSite, _ConnectAssemblies;
        public double _BoltOffset, _OffsetMb, _OffsetSlTop, _OffsetSlDown, _Distance, _LoadP, _KoeffSpliceSL, _KoeffSpliceSH;
        public double _ThicknessWeld, _SizBel, _AngleUp, _AngleDw, _LengthUp, _LengthDw, _PitchUp, _PitchDw;
        public double _GrooveAbove, _EffectiveThroat, _RootOpening;

        #endregion

        #region Constructor

        public BeamSettings(PluginBase plugin, StructuresData data)
        {
            _Plugin = plugin;
            _Data = data;
            _Model = new Model();
        }

        #endregion

        /// <summary>
        /// Takes the dialog values. Empty texts stay empty (an empty main member profile is built
        /// from the height in CreateMainBeam); empty numbers become 0, numbering starts at 1, and the
        /// main member offset, arm length (_BoltOffset, CreateHet) and arm centre offset take the
        /// plug-in's constants.
        /// </summary>
        public void GetParametersFromDynamicPanel()
        {
            _ProfileSL = _Data.ProfileSL;
            _ProfileSH = _Data.ProfileSH;
            _MaterialSL = _Data.MaterialSL;
            _MaterialSH = _Data.MaterialSH;
            _PartNameSL = _Data.PartNameSL;
            _PartNameSH = _Data.PartNameSH;
            _PartClassSL = _Data.PartClassSL;
            _PartClassSH = _Data.PartClassSH;
            _PartPrefixSL = _Data.PartPrefixSL;
            _PartPrefixSH = _Data.PartPrefixSH;
            _AssemblyPrefixSL = _Data.AssemblyPrefixSL;
            _AssemblyPrefixSH = _Data.AssemblyPrefixSH;
            _TextWeld = _Data.TextWeld;

            _PartNumberSL = Value(_Data.PartNumberSL, 1);
            _PartNumberSH = Value(_Data.PartNumberSH, 1);
            _AssemblyNumberSL = Value(_Data.AssemblyNumberSL, 1);
            _AssemblyNumberSH = Value(_Data.AssemblyNumberSH, 1);
            _TypeStrokaUp = Value(_Data.TypeStrokaUp, 0);
            _TypeStrokaDw = Value(_Data.TypeStrokaDw, 0);
            _ContourUp = Value(_Data.ContourUp, 0);
            _ContourDw = Value(_Data.ContourDw, 0);
            _FinishUp = Value(_Data.FinishUp, 0);
            _FinishDw = Value(_Data.FinishDw, 0);
            _IsIntermittentType = Value(_Data.IsIntermittentType, 0);
            _KoeffBonding = Value(_Data.KoeffBonding, 0);
            _Around = Value(_Data.Around, 0);
            _ShopOrSite = Value(_Data.ShopOrSite, 0);
            _ConnectAssemblies = Value(_Data.ConnectAssemblies, 0);

            _BoltOffset = Value(_Data.BoltOffset, RaltaViaPlugin.supportHandLength);
            _OffsetMb = Value(_Data.OffsetMb, RaltaViaPlugin.offsetMB);
            _OffsetSlTop = Value(_Data.OffsetSlTop, 0.0);
            _OffsetSlDown = Value(_Data.OffsetSlDown, 0.0);
            _Distance = Value(_Data.Distance, RaltaViaPlugin.offsetSHCenter);
            _LoadP = Value(_Data.LoadP, 0.0);
            _KoeffSpliceSL = Value(_Data.KoeffSpliceSL, 0.0);
            _KoeffSpliceSH = Value(_Data.KoeffSpliceSH, 0.0);
            _ThicknessWeld = Value(_Data.ThicknessWeld, 0.0);
            _SizBel = Value(_Data.SizBel, 0.0);
            _AngleUp = Value(_Data.AngleUp, 0.0);
            _AngleDw = Value(_Data.AngleDw, 0.0);
            _LengthUp = Value(_Data.LengthUp, 0.0);
            _LengthDw = Value(_Data.LengthDw, 0.0);
            _PitchUp = Value(_Data.PitchUp, 0.0);
            _PitchDw = Value(_Data.PitchDw, 0.0);
            _GrooveAbove = Value(_Data.GrooveAbove, 0.0);
            _EffectiveThroat = Value(_Data.EffectiveThroat, 0.0);
            _RootOpening = Value(_Data.RootOpening, 0.0);
        }

        /// <summary>
        /// The work plane is taken from the input (Run builds it on the second part) once the input
        /// holds the picks, ending with the picked point.
        /// </summary>
        public void SetDynamycPanelPropertyValue(List<PluginBase.InputDefinition> input)
        {
            _UsePlaneFromInput = input.Count > 0 && input[input.Count - 1].GetInput() is Point;
        }

        private int Value(int value, int defaultValue)
        {
            return _Plugin.IsDefaultValue(value) ? defaultValue : value;
        }

        private double Value(double value, double defaultValue)
        {
            return _Plugin.IsDefaultValue(value) ? defaultValue : value;
        }
    }
}
