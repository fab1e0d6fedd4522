// Stand-in for the Tekla Structures API: the box around a drawing object, along the object.
namespace Tekla.Structures.Drawing
{
    public class RectangleBoundingBox
    {
        internal RectangleBoundingBox(double width, double height)
        {
            Width = width;
            Height = height;
        }

        public double Width { get; private set; }

        public double Height { get; private set; }
    }
}
