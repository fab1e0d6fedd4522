/*
 * Fields filled by Tekla from the dialog attributes named in each StructuresField, then read by
 * PluginContext.
 */
using Tekla.Structures.Plugins;

namespace CS_Wood_wall_on_panel_Net_m082
{
    /// <summary>
    /// プラグインの入力データ
    /// </summary>
    public class StructuresData
    {
        [StructuresField("attribute")]
        public string attribute;

        [StructuresField("position")]
        public int position;

        [StructuresField("posOrigin")]
        public int originPosition;
    }
}
