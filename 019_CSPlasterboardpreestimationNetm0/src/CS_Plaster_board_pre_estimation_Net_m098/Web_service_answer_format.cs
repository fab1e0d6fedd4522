/*
 * Holds shared definitions for a layered wall built from solids, whose user-defined attributes can
 * target single layers or layer ranges. Two structs describe a layer and an attribute, and enums
 * cover solid type, positions, write level and attribute targets. Attribute names are string
 * constants, and two fixed arrays hold enum names in declaration order. Two helpers turn numbers
 * into text and back with invariant culture, so stored values read back the same whatever the
 * machine locale.
 */
namespace CS_Plaster_board_pre_estimation_Net_m098
{
    public static class Constants
    {
    #region --------STRUCTS--------

    public struct LayerProperties
    {
        public string   prefix;
        public int      startNumber;
        public string   finish;
        public string   layerClass;
        public string   zone;
        public double   thickness;
        public string   materialGrade;
        public int      number;
        public string   comment;
    }

    public struct UDAProperties
    {
        public string   name;
        public UDAType  type;
        public string   value;
        public UDAObjectType part;
    }

    #endregion /STRUCTS

    #region --------ENUMERATORS--------

    public enum SolidType
    {
        SINGLE_SOLID,
        LAYERED_SOLID,
        kiSolidCutOut,
        kiSolidVolume,
    }

    public enum OnPlanePosition
    {
        MIDDLE,
        RIGHT,
        LEFT,
    }

    public enum AtDepthPositon
    {
        MIDDLE,
        FRONT,
        BEHIND,
    }

    public enum WriteUDALevel
    {
        ASSEMBLY_LEVEL,
        PART_LEVEL,
        kiUDAWriteLevel_UDADescriptionDescription,
        kiUDAWriteLevel_UDADescription,
    }

    public enum UDAType
    {
        String,
        Integer,
        Float,
        Option
    }

    public enum UDAObjectType
    {
        Layer_0,
        Layer_1,
        Layer_2,
        Layer_3,
        Layer_4,
        Layer_5,
        Layer_6,
        Layers_1_6,
        Layers_0_6
    }

    #endregion /ENUMERATORS



    #region --------VARIABLES--------

    public const string dialogText = "albl_When_the_wall_is_generated_as_a_single_solid_then_the_settings_for_the_object_on_layer_0_will_be_applied";

    #region --------UDA--------

    public const string elementTypeUDA      = "Element_type";
    public const string plateThicknessUDA   = "Plate_thickness_";
    public const string plateGradeUDA       = "Plate_grade_";
    public const string steelFrameThicknessUDA = "Steel_frame_thick";
    public const string elementThicknessUDA = "Element_thickness";
    public const string insulationThicknessUDA  = "Insulation_thick";
    public const string insulationGradeUDA  = "Insulation_grade";
    public const string fireResistanceUDA   = "Fire_resistance";
    public const string impactResistanceUDA = "Impact_resistance";
    public const string humidityResistanceUDA   = "Humidity_resistance";
    public const string noiseResistanceUDA  = "Noise_resistance";
    public const string commentUDA          = "comment";
    public const string zoneUDA = "ZONE";

    #endregion /UDA

    public const double frameThicknessDef = 50d;


    /// <summary>
    /// Entries follow the UDAType declaration order, so an index here equals the enum's integer
    /// value: index 2 is "Float", which is (int)UDAType.Float.
    /// </summary>
    private static string[] udaTypesCombo =
    {
        UDAType.String.ToString(),
        UDAType.Integer.ToString(),
        UDAType.Float.ToString(),
        UDAType.Option.ToString()
    };

    /// <summary>
    /// Entries follow UDAObjectType declaration order, so index 7 is "Layers_1_6" and maps back to
    /// the enum by casting the index.
    /// </summary>
    private static string[] objectLayerCombo =
    {
        UDAObjectType.Layer_0.ToString(),
        UDAObjectType.Layer_1.ToString(),
        UDAObjectType.Layer_2.ToString(),
        UDAObjectType.Layer_3.ToString(),
        UDAObjectType.Layer_4.ToString(),
        UDAObjectType.Layer_5.ToString(),
        UDAObjectType.Layer_6.ToString(),
        UDAObjectType.Layers_1_6.ToString(),
        UDAObjectType.Layers_0_6.ToString()
    };

    /// <summary>
    /// Returns the same array instance on every call, so a caller that writes into it changes what
    /// every other caller sees.
    /// </summary>
    public static string[] UDATypesCombo
    {
        get { return udaTypesCombo; }
    }

    public static string[] ObjectLayerCombo
    {
        get { return objectLayerCombo; }
    }



    /// <summary>
    /// A comma is first turned into a dot, so "3,5" and "3.5" both give 3.5. A string with both,
    /// such as "1,234.5", becomes "1.234.5" and makes Parse throw a FormatException. A null value
    /// throws when Replace is called.
    /// </summary>
    public static double GetDoubleFromString(string value)
    {
        return double.Parse(value.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
    }

    public static string GetStringFromDouble(double value)
    {
        // Invariant culture writes a dot as the decimal separator, so 12.5 gives "12.5", which
        // GetDoubleFromString reads back as 12.5.
        return value.ToString(System.Globalization.CultureInfo.InvariantCulture).Replace(',', '.');
    }

    #endregion /VARIABLES
    }
}
