// Stand-in for the Tekla Structures API: makes the inputs of a drawing plug-in and reads them back.
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Plugins;

namespace Tekla.Structures.Drawing.Tools
{
    public static class InputDefinitionFactory
    {
        public static DrawingPluginBase.InputDefinition CreateInputDefinition(ViewBase view, DrawingObject drawingObject)
        {
            return new DrawingPluginBase.InputDefinition(view, drawingObject);
        }

        public static DrawingPluginBase.InputDefinition CreateInputDefinition(ViewBase view, Point point)
        {
            return new DrawingPluginBase.InputDefinition(view, point);
        }

        public static ViewBase GetView(DrawingPluginBase.InputDefinition input)
        {
            return input.View as ViewBase;
        }

        public static DrawingObject GetDrawingObject(DrawingPluginBase.InputDefinition input)
        {
            return input.Input as DrawingObject;
        }

        public static Point GetPoint(DrawingPluginBase.InputDefinition input)
        {
            return input.Input as Point;
        }
    }
}
