/*
 * Finds how a drawing view would show a straight distance by inserting a temporary dimension,
 * reading its unformatted text and deleting it again. View and DimensionName must be set before
 * first use, because the attribute set is loaded from the named file once and then cached.
 * GetDistanceValue builds on GetDistanceString and turns the text into a number.
 */
using System;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;
using Tekla.Structures.Drawing;
using Tekla.Structures;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Plugins;
using pelnovel;
using System.Windows.Forms;

namespace PeldaRia
{
  public class Dimension
  {
    

    private string dimensionname;
    /// <summary>
    /// Name of dimension attributes file.
    /// </summary>
    public string DimensionName { set { dimensionname = value; } }

    private Tekla.Structures.Drawing.View view;
    /// <summary>
    /// View, where the dimension will be made
    /// </summary>
    public Tekla.Structures.Drawing.View View { set { view = value; } get { return view; } }

    private Tekla.Structures.Drawing.StraightDimensionSet.StraightDimensionSetAttributes dimensionattributes;
    /// <summary>
    /// Using the given name, this will give the attributes of the mentioned dimenstions
    /// </summary>
    private Tekla.Structures.Drawing.StraightDimensionSet.StraightDimensionSetAttributes _dimensionattributes
    {
      get
      {
        // Loaded once; a later change to DimensionName does not reload the cached attributes.
        if (dimensionattributes == null) // If instance is not made
        {
          Tekla.Structures.Drawing.ModelObject mark = null;
          try
          {
            new Tekla.Structures.Drawing.StraightDimension.StraightDimensionAttributes().LoadAttributes(dimensionname);
            dimensionattributes = new Tekla.Structures.Drawing.StraightDimensionSet.StraightDimensionSetAttributes(mark);

            dimensionattributes.LoadAttributes(dimensionname);
          }
          catch
          {
            // If loading from the named file throws, the attributes fall back to the defaults.
            dimensionattributes = new Tekla.Structures.Drawing.StraightDimensionSet.StraightDimensionSetAttributes(mark);
          }
        }
        return dimensionattributes;
      }
    }
    /// <summary>
    /// Gives the displayed dimension value of the distance as a number
    /// </summary>
    public double GetDistanceValue(double distance)
    {
      double value = 0;
      string str = GetDistanceString(distance);

      System.Globalization.CultureInfo enUS = new System.Globalization.CultureInfo("en-US");
      try
      {
        // en-US parsing reads '.' as the decimal separator whatever the thread culture is.
        value = Convert.ToDouble(str, enUS);
      }
      catch
      {
        // If the text cannot be parsed, the raw model distance is returned instead.
        value = distance;
      }
      return value;
    }

    /// <summary>
    /// Gets string dimension
    /// </summary>
    public string GetDistanceString(double distance)
    {
      string str = string.Empty;
      Boolean direction = false;

      // A zero distance skips inserting a dimension and gives "0".
      if (Compare.EQ(distance,0))
      {
        str = "0";
      }
      else
      {
        Point p1 = new Point(0, 0, 0);
        // The measured points lie along X from the origin, so only the absolute length is measured
        // and the sign is restored separately.
        Point p2 = new Point(distance, 0, 0);
        if (distance < 0)
          direction = true;

        Tekla.Structures.Drawing.StraightDimension sd2 = new Tekla.Structures.Drawing.StraightDimension(this.View, p1, p2, new Vector(0, 1, 0), 0, _dimensionattributes);
        sd2.Insert();
        str = sd2.Value.GetUnformattedString();

        if (str.Length > 4)
        {
          // Strips two characters from each end; an 8-character string keeps its middle 4. Strings
          // of 4 or fewer characters give "0".
          str = str.Substring(2, str.Length - 4);
          if (direction)
            str = "-" + str;
        }
        else
          str = "0";
        // Removes the temporary dimension so the view is left unchanged.
        sd2.Delete();

      }
      return str;
    }
  }
}
