// Stand-in for the Tekla Structures API: a colour of the model view's temporary graphics.
namespace Tekla.Structures.Model.UI
{
    public class Color
    {
        public Color(double red, double green, double blue)
        {
            Red = red;
            Green = green;
            Blue = blue;
        }

        public double Red { get; set; }

        public double Green { get; set; }

        public double Blue { get; set; }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "rgb({0} {1} {2})", Red, Green, Blue);
        }
    }
}
