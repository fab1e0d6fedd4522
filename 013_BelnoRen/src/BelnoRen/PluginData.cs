/*
 * Holds the plug-in attributes; each field is bound to the key in its StructuresField, which
 * differs from the field name for BoltStandard and AutoDetect. BoltsBetweenPoints fills unset
 * fields before use. Bolt, washer and nut flags are on only at 1, CreateFirst and CreateLast act
 * when non-zero, and parts are searched for only when AutoDetect is 0.
 */
using Tekla.Structures.Plugins;

namespace BelnoRen
{
    public class PluginData
    {
        [StructuresField("Bolt")]
        public int Bolt;
        [StructuresField("BoltDistanceY")]
        public string BoltDistanceY;
        [StructuresField("BoltRotation")]
        public int BoltRotation;
        [StructuresField("BoltSize")]
        public double BoltSize;
        [StructuresField("BoltStd")]
        public string BoltStandard;
        [StructuresField("CreateFirst")]
        public int CreateFirst;
        [StructuresField("CreateLast")]
        public int CreateLast;
        [StructuresField("EndOffset")]
        public double EndOffset;
        [StructuresField("ExtraLength")]
        public double ExtraLength;
        [StructuresField("Length")]
        public double Length;
        [StructuresField("MaxHOH")]
        public double MaxHOH;
        [StructuresField("Nut1")]
        public int Nut1;
        [StructuresField("Nut2")]
        public int Nut2;
        [StructuresField("OffsetY")]
        public double OffsetY;
        [StructuresField("StartOffset")]
        public double StartOffset;
        [StructuresField("Tolerance")]
        public double Tolerance;
        [StructuresField("Washer1")]
        public int Washer1;
        [StructuresField("Washer2")]
        public int Washer2;
        [StructuresField("Washer3")]
        public int Washer3;
        [StructuresField("CbAutoDetect")]
        public int AutoDetect;
    }
}
