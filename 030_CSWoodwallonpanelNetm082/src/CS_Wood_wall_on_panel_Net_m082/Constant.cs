namespace CS_Wood_wall_on_panel_Net_m082
{
    /// <summary>
    /// The plug-in's constants. Their values are not in the project: the localisation file and the
    /// program name follow the plug-in's name, the keys and the attribute names of component
    /// 90000057 the constants' names.
    /// </summary>
    public static class Constant
    {
        public const string S_FILE_NAME = "CSLoc_CS_Wood_wall_on_panel_Net_m082";
        public const string PickerMessage1 = "PickerMessage1";
        public const string MessageTKisNotInstalle = "MessageTKisNotInstalle";
        public const string ComponentName = "Wood wall";
        public const string SecretprogramNameString = "CS_Wood_wall_on_panel_Net_m082";
        public const string SecretversionNumberString = "1.0.0.0";

        // Attributes of the component: the opening ones are joined as C_OPENING + i + C_OPENINGTYPE,
        // for example "opening0_type".
        public const string C_TOP_EDGE_SHAPE = "top_edge_shape";
        public const string C_LEFT_HEIGHT = "left_height";
        public const string C_RIGHT_HEIGHT = "right_height";
        public const string C_Low_TOP_HEIGHT = "low_top_height";
        public const string C_HIGH_LOW_HIGH = "high_low_high";
        public const string C_HIGH_ANGLE = "high_angle";
        public const string C_OPENING = "opening";
        public const string C_OPENINGTYPE = "_type";
        public const string C_UPPER_YH = "_upper_yh";
        public const string C_LOWER_YL = "_lower_yl";
        public const string C_WIDTH_W = "_width_w";
        public const string C_OPENING_POSITION = "opening_position";
        public const string C_DIFX = "_difx";
    }
}
