/*
 * Builds a roof as Tekla parts or lines over a polygon the user picks. DefineInput asks for the
 * polygon and hands it to the utility object, which keeps the points and every setting used later,
 * such as angles, thickness, draw mode, cut type and naming. Run checks permission, switches to a
 * work plane taken from the points, makes the winding counter-clockwise, flattens the points when
 * a height change applies, draws the contour and calls CreateRoof. CreateRoof classifies each
 * corner, has Roof compute the faces, then inserts contour plates, draws their outlines, or both.
 * With cut type 0 the plates are grown along their edges and trimmed against neighbouring faces
 * through boolean parts and cut planes.
 */
using pelnovel;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Tekla.Structures;
using Tekla.Structures.Catalogs;
using Tekla.Structures.Dialog;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;
using Tekla.Structures.Plugins;
using Point = Tekla.Structures.Geometry3d.Point;
using Vector = Tekla.Structures.Geometry3d.Vector;
using System;

namespace CS_Roof_generator_Net_m072
{
  [Plugin("CS_Roof_generator_Net_m072")]
  [PluginUserInterface("CS_Roof_generator_Net_m072.CSRoofgeneratorNetm072Form")]
  [InputObjectDependency(PluginBase.InputObjectDependency.GEOMETRICALLY_DEPENDENT)]
  public class CSRoofgeneratorNetm072Plugin : PluginBase
  {
    private CSLocalization localization;
    private CSRoofgeneratorNetm072Utils cs_roofgeneratornetm072Utils;
    /// <summary>
    /// Filled by DefineInput; Run falls back to its input argument only while this is still null.
    /// </summary>
    private List<PluginBase.InputDefinition> _inputDefinitions;

    /// <summary>
    /// The utility object is given this plugin and the dialog data, and from then on holds the
    /// values every other method reads.
    /// </summary>
    public CSRoofgeneratorNetm072Plugin(StructuresData data)
    {
      cs_roofgeneratornetm072Utils = new CSRoofgeneratorNetm072Utils(this, data);
      localization = new CSLocalization("CSLoc_CS_Roof_generator_Net_m072");
    }

    /// <summary>
    /// A failed or cancelled pick throws, the exception is swallowed, and the list stays empty;
    /// SetHeightCoordinates still receives it.
    /// </summary>
    public override List<PluginBase.InputDefinition> DefineInput()
    {
      this._inputDefinitions = new List<PluginBase.InputDefinition>();
      try
      {
        Picker picker = new Picker();
        string text = this.localization.GetText("CSLoc_CS_Roof_generator_Net_m072StarthereString");
        ArrayList points = picker.PickPoints(Picker.PickPointEnum.PICK_POLYGON, text);
        this._inputDefinitions.Add(new PluginBase.InputDefinition(points));
      }
      catch (Exception)
      {
      }
      this.cs_roofgeneratornetm072Utils.SetHeightCoordinates(this._inputDefinitions, this.localization);
      return this._inputDefinitions;
    }

    /// <summary>
    /// Returns false only when an exception escapes; denied permission or fewer than three points
    /// still return true with nothing created.
    /// </summary>
    public override bool Run(List<PluginBase.InputDefinition> input)
    {
      try
      {
        Security security = Security.GetInstance();
        security.SecretProgramNameString = "CS_Roof_generator_Net_m072";
        security.SecretVersionNumberString = "1.3.0.2";
        if (security.ObtainPermission(true))
        {
          // A beam is inserted and deleted right away, so no part from it stays in the model.
          Tekla.Structures.Model.Beam newBeam = new Tekla.Structures.Model.Beam();
          newBeam.Class = "2";
          newBeam.StartPoint = new Point(0.0, 0.0, 0.0);
          newBeam.EndPoint = new Point(10.0, 0.0, 0.0);
          newBeam.Profile.ProfileString = "PLT30*250";
          newBeam.Insert();
          newBeam.Delete();
          if (this._inputDefinitions == null)
          {
            this._inputDefinitions = input;
            this.cs_roofgeneratornetm072Utils.SetHeightCoordinates(this._inputDefinitions, this.localization);
          }
          // At least three points are needed to form a polygon.
          if (this.cs_roofgeneratornetm072Utils.formExists && this.cs_roofgeneratornetm072Utils.points.Count > 2)
          {
            CoordinateSystem coordFromPointList = Tools.GetCoordFromPointListPlus(this.cs_roofgeneratornetm072Utils.points);
            // The plane's origin is raised by heightValue, for example from Z 0 to Z 3000 when
            // heightValue is 3000.
            if (this.cs_roofgeneratornetm072Utils.changeHeight)
              coordFromPointList.Origin = new Point(coordFromPointList.Origin.X, coordFromPointList.Origin.Y, coordFromPointList.Origin.Z + this.cs_roofgeneratornetm072Utils.heightValue);
            // The points are registered with setPlane before Begin, so they take part in the
            // switch to the roof plane; End is only called after CreateRoof has used them.
            SetPlane setPlane = new SetPlane(new Tekla.Structures.Model.Model());
            setPlane.AddList(this.cs_roofgeneratornetm072Utils.points);
            setPlane.Begin(coordFromPointList);
            // Reversing a clockwise list leaves every later step with counter-clockwise points.
            if (Tools.IsClockwise(this.cs_roofgeneratornetm072Utils.points))
              this.cs_roofgeneratornetm072Utils.points.Reverse();
            // After the origin was raised, zeroing Z puts every point in the raised plane.
            if (this.cs_roofgeneratornetm072Utils.changeHeight)
            {
              for (int index = 0; index < this.cs_roofgeneratornetm072Utils.points.Count; ++index)
                this.cs_roofgeneratornetm072Utils.points[index].Z = 0.0;
            }
            DrawContour.DrawImage(this.cs_roofgeneratornetm072Utils.points, false);
            DrawContour.PlaceFields(this.cs_roofgeneratornetm072Utils.points);
            this.CreateRoof();
            setPlane.End();
          }
        }
      }
      catch (Exception)
      {
        return false;
      }
      return true;
    }

    private void CreateRoof()
    {
      // Corner types are keyed by point, so the polygon must not hold the same point twice or
      // Dictionary.Add throws.
      Dictionary<Point, Tools.CornerType> valueOverAngles = this.GetValueOverAngles(this.cs_roofgeneratornetm072Utils.inner_corners, this.cs_roofgeneratornetm072Utils.points, this.cs_roofgeneratornetm072Utils.outer_corners);
      Roof roof1 = new Roof();
      List<RoofPlates> roofPlates = roof1.CreateRoof(this.cs_roofgeneratornetm072Utils.points, 0.0, this.cs_roofgeneratornetm072Utils.angle1, this.cs_roofgeneratornetm072Utils.angle2, this.cs_roofgeneratornetm072Utils.spaceAngle1, this.cs_roofgeneratornetm072Utils.spaceAngle2, this.cs_roofgeneratornetm072Utils.roofThickness, false, this.cs_roofgeneratornetm072Utils.width, valueOverAngles, this.cs_roofgeneratornetm072Utils.reverse);
      DrawContour.DrawContourToGUI();
      // drawRoof 0 inserts plates only, 1 draws control lines only, 2 does both, and 3 calls
      // UI.DrawLine only; any other value inserts plates and calls UI.DrawLine.
      int drawRoof = this.cs_roofgeneratornetm072Utils.drawRoof;
      if (drawRoof != 3 && this.cs_roofgeneratornetm072Utils.drawRoof != 1)
        this.createContourPlates(roofPlates);
      if (this.cs_roofgeneratornetm072Utils.drawRoof == 0)
        return;
      this.drawRoofLines(roofPlates);
    }

    /// <summary>
    /// Each vertex is classified by the centroid of itself and its two neighbours: a centroid
    /// inside the polygon takes the next unused value of inner_corners, otherwise the next of
    /// outer_corners. Both lists are consumed in vertex order, so they must hold at least as many
    /// entries as corners of each kind; for a square whose four centroids fall inside,
    /// inner_corners[0] to [3] are used and outer_corners is not read.
    /// </summary>
    private Dictionary<Point, Tools.CornerType> GetValueOverAngles(
      List<int> inner_corners,
      List<Point> polypoints,
      List<int> outer_corners)
    {
      Dictionary<Point, Tools.CornerType> dictionary = new Dictionary<Point, Tools.CornerType>();
      int index1 = 0;
      int num1 = 0;
      for (int index2 = 0; index2 < polypoints.Count; ++index2)
      {
        int index3 = (index2 + 1) % polypoints.Count;
        // The previous index wraps, so vertex 0 pairs the last point with point 1.
        List<Point> list = new List<Point>() { polypoints[index2 - 1 < 0 ? polypoints.Count - 1 : index2 - 1], polypoints[index2], polypoints[index3] };
        Point middlePoint = Tools.GetMiddlePoint(list);
        if (Geo.IsPointInsidePolygon2D(polypoints, middlePoint))
        {
          dictionary.Add(polypoints[index2], this.calcType(inner_corners[index1], false));
          ++index1;
        }
        else
        {
          dictionary.Add(polypoints[index2], this.calcType(outer_corners[num1], true));
          ++num1;
        }
      }
      return dictionary;
    }

    /// <summary>
    /// Values from the outer list, where isKoor is true, map 1 to SplitInnerCorners and anything
    /// else to JoinInnerCorners; values from the inner list map 0 to SplitOuterCorners and anything
    /// else to JoinOuterCorners.
    /// </summary>
    private Tools.CornerType calcType(int side, bool isKoor)
    {
      if (isKoor)
      {
        if (side == 1)
          return Tools.CornerType.SplitInnerCorners;
        return Tools.CornerType.JoinInnerCorners;
      }
      if (side == 0)
        return Tools.CornerType.SplitOuterCorners;
      return Tools.CornerType.JoinOuterCorners;
    }

    /// <summary>
    /// Each face is drawn closed, the modulo joining its last point back to the first.
    /// </summary>
    private void drawRoofLines(List<RoofPlates> roofPlates)
    {
      foreach (RoofPlates roofPlates1 in roofPlates)
      {
        for (int index = 0; index < roofPlates1.RoofPoints.Count; ++index)
        {
          int num = (index + 1) % roofPlates1.RoofPoints.Count;
          switch (this.cs_roofgeneratornetm072Utils.drawRoof)
          {
            case 1:
            case 2:
              new ControlLine(new Tekla.Structures.Geometry3d.LineSegment(roofPlates1.RoofPoints[index], roofPlates1.RoofPoints[num]), false).Insert();
              continue;
            default:
              UI.DrawLine(roofPlates1.RoofPoints[index], roofPlates1.RoofPoints[num]);
              continue;
          }
        }
      }
    }

    /// <summary>
    /// Faces with two points or fewer are skipped, and faces not flagged Create are skipped unless
    /// cutType is 0. Each remaining face is possibly resized, shifted along Z by offset, inserted
    /// with the dialog's profile, naming and numbering, and then given user properties.
    /// </summary>
    private List<ContourPlate> createContourPlates(List<RoofPlates> roofPlates)
    {
      List<ContourPlate> result = new List<ContourPlate>();
      List<RoofPlates> inserted = new List<RoofPlates>();
      for (int index1 = 0; index1 < roofPlates.Count; ++index1)
      {
        if (roofPlates[index1].RoofPoints.Count <= 2)
          continue;
        if (!roofPlates[index1].Create && this.cs_roofgeneratornetm072Utils.cutType != 0)
          continue;
        ContourPlate contourPlate = new ContourPlate();
        List<Point> pointList = new List<Point>();
        for (int index2 = 0; index2 < roofPlates[index1].RoofPoints.Count; ++index2)
          pointList.Add(roofPlates[index1].RoofPoints[index2]);
        List<Point> list = this.ResizeRoofPlates(pointList);
        for (int index2 = 0; index2 < list.Count; ++index2)
        {
          // roofPosition 2 places the plate behind, so the offset is applied downward to match;
          // every other position shifts it upward.
          Vector point2 = this.cs_roofgeneratornetm072Utils.roofPosition != 2 ? new Vector(0.0, 0.0, this.cs_roofgeneratornetm072Utils.offset) : new Vector(0.0, 0.0, -this.cs_roofgeneratornetm072Utils.offset);
          contourPlate.Contour.AddContourPoint(new ContourPoint(list[index2] + point2, (Chamfer) null));
        }
        // The thickness becomes a plate profile string, for example 12.5 gives "12.5" whatever the
        // decimal separator.
        contourPlate.Profile.ProfileString = this.FToString(this.cs_roofgeneratornetm072Utils.thickness);
        contourPlate.Class = this.cs_roofgeneratornetm072Utils._class;
        contourPlate.Name = this.cs_roofgeneratornetm072Utils.partName;
        contourPlate.Material.MaterialString = this.cs_roofgeneratornetm072Utils.material;
        contourPlate.PartNumber.Prefix = this.cs_roofgeneratornetm072Utils.partPrefix;
        contourPlate.PartNumber.StartNumber = this.cs_roofgeneratornetm072Utils.partStartNumber;
        contourPlate.AssemblyNumber.Prefix = this.cs_roofgeneratornetm072Utils.assemblyPrefix;
        contourPlate.AssemblyNumber.StartNumber = this.cs_roofgeneratornetm072Utils.assemblyStartNumber;
        switch (this.cs_roofgeneratornetm072Utils.roofPosition)
        {
          case 1:
            contourPlate.Position.Depth = Position.DepthEnum.FRONT;
            break;
          case 2:
            contourPlate.Position.Depth = Position.DepthEnum.BEHIND;
            break;
          default:
            contourPlate.Position.Depth = Position.DepthEnum.MIDDLE;
            break;
        }
        contourPlate.Insert();
        result.Add(contourPlate);
        inserted.Add(roofPlates[index1]);
        // The NUMBER property, the assembly name and the other user properties are set only after
        // Insert, because GetAssembly and SetUserProperty act on a part already in the model.
        contourPlate.SetUserProperty("NUMBER", this.cs_roofgeneratornetm072Utils.partNumber);
        Assembly assembly = contourPlate.GetAssembly();
        assembly.Name = this.cs_roofgeneratornetm072Utils.assemblyName;
        assembly.Modify();
        this.saveUserProperties(contourPlate);
      }
      // With cut type 0, every plate is inserted, including those not flagged Create, because the
      // plates have to exist to act as cutting bodies. The unflagged ones are deleted only after
      // all cuts are made. The roof plates that got a plate are kept in step with result, so
      // faces skipped for having two points or fewer do not shift the indices.
      if (this.cs_roofgeneratornetm072Utils.cutType == 0)
      {
        this.cropPlates(result, inserted);
        for (int index = 0; index < result.Count; ++index)
        {
          if (!inserted[index].Create)
            result[index].Delete();
        }
      }
      return result;
    }

    /// <summary>
    /// uPropNames, uPropTypes and uPropValues are parallel lists read by the same index, so the
    /// last two must be at least as long as the first. Type 0 stores the text, 1 an integer and 2 a
    /// double, where failed parses give 0; empty names and other types are ignored.
    /// </summary>
    private void saveUserProperties(Part platePart)
    {
      for (int index = 0; index < this.cs_roofgeneratornetm072Utils.uPropNames.Count; ++index)
      {
        if (this.cs_roofgeneratornetm072Utils.uPropNames[index] != string.Empty)
        {
          switch (this.cs_roofgeneratornetm072Utils.uPropTypes[index])
          {
            case 0:
              platePart.SetUserProperty(this.cs_roofgeneratornetm072Utils.uPropNames[index], this.cs_roofgeneratornetm072Utils.uPropValues[index]);
              continue;
            case 1:
              platePart.SetUserProperty(this.cs_roofgeneratornetm072Utils.uPropNames[index], this.StrToInt(this.cs_roofgeneratornetm072Utils.uPropValues[index]));
              continue;
            case 2:
              platePart.SetUserProperty(this.cs_roofgeneratornetm072Utils.uPropNames[index], this.StrToDouble(this.cs_roofgeneratornetm072Utils.uPropValues[index]));
              continue;
            default:
              continue;
          }
        }
      }
    }

    /// <summary>
    /// Plates are grown only with cutType 0, so they overlap their neighbours before trimming. An
    /// edge whose two Z values both pass Compare.ZR gets no offset, and every other edge gets
    /// resizeValue: the full thickness, or half when roofPosition is 0. For a thickness of 20 in
    /// the middle position that gives 10.
    /// </summary>
    private List<Point> ResizeRoofPlates(List<Point> polypoints)
    {
      List<Point> list = new List<Point>((IEnumerable<Point>) polypoints);
      List<double> doubleList = new List<double>();
      if (this.cs_roofgeneratornetm072Utils.cutType == 0)
      {
        double resizeValue = this.cs_roofgeneratornetm072Utils.roofPosition != 0 ? this.cs_roofgeneratornetm072Utils.thickness : this.cs_roofgeneratornetm072Utils.thickness / 2.0;
        for (int index = 0; index < polypoints.Count; ++index)
        {
          int num = (index + 1) % polypoints.Count;
          if (Compare.ZR(polypoints[index].Z) && Compare.ZR(polypoints[num].Z))
            doubleList.Add(0.0);
          else
            doubleList.Add(resizeValue);
        }
        // Resizing is done in the face's own plane, and an empty result keeps the unresized
        // points.
        if (Compare.NZ(resizeValue))
        {
          SetPlane setPlane = new SetPlane(new Tekla.Structures.Model.Model());
          setPlane.AddPoints(list.ToArray());
          setPlane.Begin(Tools.GetCoordinateSystemFromPolygon(list));
          List<Point> polypoints1 = PolygonOperation.ResizePolygon(list, doubleList);
          setPlane.AddList(polypoints1);
          setPlane.End();
          if (polypoints1.Count > 0)
            list = polypoints1;
        }
      }
      return list;
    }

    /// <summary>
    /// One SetPlane gets all face points and all plates, so every cropPlate call can switch planes
    /// on the same set. intList collects processed indices, and a plate already cropped by
    /// recursion is not cropped again.
    /// </summary>
    private void cropPlates(List<ContourPlate> Bg, List<RoofPlates> rl)
    {
      SetPlane setPlane = new SetPlane(new Tekla.Structures.Model.Model());
      List<int> intList = new List<int>();
      foreach (RoofPlates roofPlates in rl)
        setPlane.AddList(roofPlates.RoofPoints);
      foreach (ContourPlate bg in Bg)
        setPlane.AddModelObjects(new ModelObject[1]
        {
          (ModelObject) bg
        });
      for (int index = 0; index < Bg.Count; ++index)
      {
        if (!intList.Contains(index))
          intList = this.cropPlate(Bg, rl, index, intList, setPlane);
      }
    }

    /// <summary>
    /// Works in the plane of face index1. For each edge, FindCrossLine looks for another face with
    /// a matching edge. When peakPlateCrossLine is false, the neighbour plate, made class "2" with
    /// double thickness, is used as the operative part of a boolean part on this plate, then set
    /// back to the dialog's class and thickness. Otherwise a cut plane is placed along the edge.
    /// Begin and End on the shared setter pair up within each call, so recursive calls nest.
    /// </summary>
    private List<int> cropPlate(List<ContourPlate> Bg, List<RoofPlates> rl, int index1, List<int> tl, SetPlane coordSetter)
    {
      SetPlane setPlane = coordSetter;
      CoordinateSystem coordinateSystemFromPolygon = Tools.GetCoordinateSystemFromPolygon(rl[index1].RoofPoints);
      setPlane.Begin(coordinateSystemFromPolygon);
      if (!tl.Contains(index1))
      {
        for (int index2 = 0; index2 < rl[index1].RoofPoints.Count; ++index2)
        {
          int num = (index2 + 1) % rl[index1].RoofPoints.Count;
          Point point1 = new Point(rl[index1].RoofPoints[index2]);
          Point point2 = new Point(rl[index1].RoofPoints[num]);
          Point maximumPoint = Bg[index1].GetSolid().MaximumPoint;
          int side1 = this.FindCrossLine(point1, point2, rl, index1);
          if (side1 >= 0)
          {
            Vector normal = Tools.GetPlaneFromPointList(rl[side1].RoofPoints).Normal;
            if (!this.peakPlateCrossLine(point1, point2, rl[index1].RoofPoints))
            {
              // A neighbour with a higher index is cropped first, before it is used as the
              // operative part, and is recorded in tl so the outer loop skips it.
              if (side1 > index1 && !tl.Contains(side1))
              {
                tl = this.cropPlate(Bg, rl, side1, tl, coordSetter);
                tl.Add(side1);
              }
              double thickness = this.cs_roofgeneratornetm072Utils.thickness * 2.0;
              Bg[side1].Class = "2";
              Bg[side1].Profile.ProfileString = this.FToString(thickness);
              Bg[side1].Modify();
              BooleanPart booleanPart = new BooleanPart()
              {
                OperativePart = (Part) Bg[side1]
              };
              booleanPart.Father = (ModelObject) Bg[index1];
              booleanPart.Insert();
              Bg[side1].Class = this.cs_roofgeneratornetm072Utils._class;
              Bg[side1].Profile.ProfileString = this.FToString(this.cs_roofgeneratornetm072Utils.thickness);
              Bg[side1].Modify();
            }
            else
            {
              CutPlane cutPlane = new CutPlane();
              // The plane's X axis runs along the edge, and its Y axis is the sum of global Z and
              // the neighbour face's unit normal.
              cutPlane.Plane = new Tekla.Structures.Model.Plane()
              {
                Origin = rl[index1].RoofPoints[index2],
                AxisX = new Vector(point2 - point1),
                AxisY = new Vector((Point) new Vector(0.0, 0.0, 1.0) + (Point) normal.GetNormal())
              };
              cutPlane.Father = (ModelObject) Bg[index1];
              cutPlane.Insert();
            }
          }
        }
      }
      coordSetter.End();
      tl.Add(index1);
      return tl;
    }

    /// <summary>
    /// Returns the lowest index of another face having an edge that overlaps p1 to p2, judged
    /// either by both of that edge's ends or by both of p1 and p2 having distances that pass
    /// Compare.ZR, or -1 when none exists. The face at index is never returned.
    /// </summary>
    private int FindCrossLine(Point p1, Point p2, List<RoofPlates> rl, int index)
    {
      int num1 = -1;
      LineSegment line = new LineSegment(p1, p2);
      for (int index1 = 0; index1 < rl.Count; ++index1)
      {
        if (index1 == index)
          continue;
        for (int num2 = 0; num2 < rl[index1].RoofPoints.Count; ++num2)
        {
          int index2 = (num2 + 1) % rl[index1].RoofPoints.Count;
          LineSegment a = new LineSegment(rl[index1].RoofPoints[num2], rl[index1].RoofPoints[index2]);
          if ((Compare.ZR(Distance.PointToLineSegment(rl[index1].RoofPoints[num2], line)) && Compare.ZR(Distance.PointToLineSegment(rl[index1].RoofPoints[index2], line))) || (Compare.ZR(Distance.PointToLineSegment(p1, a)) && Compare.ZR(Distance.PointToLineSegment(p2, a))))
          {
            num1 = index1;
            break;
          }
        }
        if (num1 > -1)
          break;
      }
      return num1;
    }

    /// <summary>
    /// The unbounded line through p1 and p2 is tested against every edge, skipping edges that start
    /// at p1. The result is true only for exactly two hits; for a triangle ABC with p1 A and p2 B,
    /// edge AB is skipped and BC and CA are each met at a corner, giving two.
    /// </summary>
    private bool peakPlateCrossLine(Point p1, Point p2, List<Point> points)
    {
      Line line = new Line(p1, p2);
      int num1 = 0;
      List<Point> rseccpoints = new List<Point>();
      for (int index1 = 0; index1 < points.Count; ++index1)
      {
        int num2 = (index1 + 1) % points.Count;
        if (!Tools.PointsAreSame(p1, points[index1]) && Intersect.IntersectLineToLineSegment3D(line, new LineSegment(points[index1], points[num2]), ref rseccpoints))
          ++num1;
      }
      return num1 == 2;
    }

    /// <summary>
    /// The first plate in the list is the father, and each other plate, set to class "2", is joined
    /// to it with BOOLEAN_ADD; the list must hold at least one plate.
    /// </summary>
    private void optimizeContourPlates(List<ContourPlate> Bg)
    {
      ContourPlate bg1 = Bg[0];
      for (int index = 1; index < Bg.Count; ++index)
      {
        BooleanPart booleanPart = new BooleanPart();
        booleanPart.Father = (ModelObject) bg1;
        Bg[index].Class = "2";
        booleanPart.SetOperativePart((Part) Bg[index]);
        booleanPart.Type = BooleanPart.BooleanTypeEnum.BOOLEAN_ADD;
        booleanPart.Insert();
      }
    }

    private string FToString(double input)
    {
      // The number is formatted in the current culture and then any comma becomes a point, so
      // "12,5" becomes "12.5".
      return input.ToString().Replace(',', '.');
    }

    private double StrToDouble(string input)
    {
      double result = 0.0;
      // A point is tried first, as the decimal point whatever the culture, then a comma, so either
      // separator parses. If both fail, the result is 0.
      string str = input.Replace(',', '.');
      if (!double.TryParse(str, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out result))
        double.TryParse(str.Replace('.', ','), out result);
      return result;
    }

    private int StrToInt(string input)
    {
      // Parsing uses the current culture, and any failure leaves 0.
      int result = 0;
      int.TryParse(input, out result);
      return result;
    }
  }

  /// <summary>
  /// Holds a top line segment with the ';'-separated numbers of its sides; both setters are
  /// private, so only the constructor and AddSide change them.
  /// </summary>
  public class PeakLines
  {
    private LineSegment _topLine;
    private string _sides;

    public LineSegment topLine
    {
      get
      {
        return this._topLine;
      }
      private set
      {
        this._topLine = value;
      }
    }

    public string sides
    {
      get
      {
        return this._sides;
      }
      private set
      {
        this._sides = value;
      }
    }

    /// <summary>
    /// The segment and side string are stored exactly as given, without checking the string.
    /// </summary>
    public PeakLines(LineSegment topLine, string sides)
    {
      this.topLine = topLine;
      this.sides = sides;
    }

    public void AddSide(int side)
    {
      if (Tools.SidesContains(this.sides, side))
        return;
      // Side numbers are kept as a ';'-separated string, and a side already present is not added
      // again.
      this.sides = this.sides + ";" + (object) side;
    }
  }
}
