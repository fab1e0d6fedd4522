/*
 * Writes each edge's rounded length as a text label beside polygon edges in a drawing view.
 * DrawDimensions selects the view, then NewFileCreation writes a standard.sbl in the model's
 * System folder and keeps any existing one as a backup. EndFilePrinterSetting removes or restores
 * that file once labelling ends. The fileCreated flag carries that choice between the two steps,
 * so they must run in that order. SetPolyBorderDrawing splits a polygon into its closed edges.
 * SetSegmentPolyBorderDrawing sizes each label with a throwaway text, picks its spot along the
 * edge and moves it to whichever side passes point-in-polygon tests.
 */
using System;
using System.Collections.Generic;

using System.IO;
using System.Windows.Forms;
using System.Drawing.Printing;

using pelnovel;
using Constants = CS_Opening_and_border_dimensioning_Net_m061.Constants;

using Tekla.Structures;
using Tekla.Structures.Model;
using Tekla.Structures.Drawing;
using Tekla.Structures.Filtering;
using Tekla.Structures.Filtering.Categories;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Datatype;
using Tekla.Structures.Model.UI;

using Drawing = Tekla.Structures.Drawing;
using Polygon = Tekla.Structures.Model.Polygon;
using Model = Tekla.Structures.Model.Model;
using Size = pelnovel.Drawings.Size;


class BorderDimensioner
{
    /// <summary>
    /// Settings read for every choice: which label sets to draw, minimum edge lengths, label
    /// positions, offsets and saved text attribute names.
    /// </summary>
    private DimensionSettings main;
    public Model model;
    public Drawing.View view;
    /// <summary>
    /// Set by NewFileCreation: true when no standard.sbl existed and one was created, so
    /// EndFilePrinterSetting deletes it; false when a backup was taken, so it is copied back.
    /// </summary>
    private bool fileCreated;

    //constructor
    public BorderDimensioner(DimensionSettings main, ref Model model)
    {
        this.main = main;
        this.model = model;
    }

    //method that draws the border dimension texts in the view
    public void DrawDimensions(Drawing.View activeView, Polygon gridLP, Polygon gridTP, Polygon polyPart, List<Polygon> polyOpenings, List<List<LineSegment>> gridTPSegments)
    {
        this.view = activeView;
        this.view.Select();

        // When setting up the file throws, nothing is drawn and the end step is skipped.
        if (!NewFileCreation())
            return;

        Polygon polyLPTemp = gridLP;

        // With a null grid polygon no label is drawn, but the file step at the end still runs.
        if (null != polyLPTemp)
        {
            //dimension inside
            Drawing.Text.TextAttributes textInside = GetUserTextAttributes(main.userDimInside);
            // Along-line placing replaces whatever placing the loaded or default attributes held,
            // so the text follows the edge it labels.
            textInside.PreferredPlacing = PreferredPlacingTypes.AlongLinePlacingType();
            if (main.dimInside)
                SetPolyBorderDrawing(gridLP, main.distDimInside, main.borderLocationDimInside, textInside, false);

            //dimension outside
            if (main.dimOutside)
            {
                Drawing.Text.TextAttributes textOutside = GetUserTextAttributes(main.userDimOutside);
                textOutside.PreferredPlacing = PreferredPlacingTypes.AlongLinePlacingType();
                // Openings are tested with secondFile true, so their labels go on the side outside
                // the opening.
                for (int t = 0; t < polyOpenings.Count; t++)
                    SetPolyBorderDrawing(polyOpenings[t], main.distDimOutside, main.borderLocationDimOutside, textOutside, true);

                // Grid segments are labelled only when inside labels are off. Each is tested
                // against gridLP with secondFile false, so its text lands inside the grid polygon.
                if (!main.dimInside)
                {
                    //gridTP
                    for (int g = 0; g < gridTPSegments.Count; g++)
                        for (int h = 0; h < gridTPSegments[g].Count; h++)
                            SetSegmentPolyBorderDrawing(gridTPSegments[g][h], gridLP, main.distDimOutside, main.borderLocationDimOutside, textOutside, false);
                }
            }
        }

        //end of printing process
        EndFilePrinterSetting();
    }

    //method to setup: dimension border, points and set the print text style
    void SetPolyBorderDrawing(Polygon poly, double distToGrids, Constants.borderTextLocation borderTextLocation, Drawing.Text.TextAttributes attributes, bool secondFile)
    {
        // Edge k joins point k to point k+1, and the last point wraps to point 0, so a polygon
        // with n points yields n edges, the closing one included; for four points: 0-1, 1-2, 2-3,
        // 3-0.
        for (int k = 0; k < poly.Points.Count; k++)
        {
            int j = k + 1;

            if (j >= poly.Points.Count)
                j = 0;

            LineSegment segment = new LineSegment(poly.Points[k] as Point, poly.Points[j] as Point);
            SetSegmentPolyBorderDrawing(segment, poly, distToGrids, borderTextLocation, attributes, secondFile);
        }
    }

    //method to setup: segment border, points and set the print text style
    void SetSegmentPolyBorderDrawing(LineSegment segment, Polygon poly, double distToGrids, Constants.borderTextLocation borderTextLocation, Drawing.Text.TextAttributes attributes, bool secondFile)
    {
        // The label value is the length rounded to a whole number with Math.Round's default
        // round-half-to-even, so 1234.5 becomes 1234 and 1235.5 becomes 1236.
        double segmentLength = Math.Round(segment.Length());

        // Edges no longer than distToGrids get no label. The loop body runs at most once, since
        // every path through it ends in a break.
        while (Compare.GT(segmentLength, distToGrids))
        {
            Vector normalVec = segment.GetDirectionVector();
            normalVec.Normalize();

            //direction vector mustn't be inverted
            if (Compare.LT(normalVec.X, 0) || Compare.LT(normalVec.Y, 0))
            {
                normalVec *= -1;

                Point tempPoint = new Point(segment.Point1);
                segment.Point1 = new Point(segment.Point2);
                segment.Point2 = tempPoint;
            }

            // Each label costs an extra insert and delete in the view, because textSizeCalc
            // measures the width with a temporary text.
            Size textSize = textSizeCalc(segmentLength.ToString(), this.view, attributes);

            Point p1 = Geo.GetCenterPoint3D(segment.Point1, segment.Point2);

            // The quarter options apply only when the text is more than 10 shorter than the edge;
            // otherwise the label stays centred.
            if (Compare.LT(textSize.Width, segmentLength - 10))
            {
                switch (borderTextLocation)
                { 
                    case Constants.borderTextLocation.MIDDLE:
                        break;

                    case Constants.borderTextLocation.FIRST_QUARTER:
                        p1 = Geo.GetCenterPoint3D(segment.Point1, p1);

                        // When the text is wider than half the edge less 10, it is made to start
                        // flush at Point1. Edge 1000, text 600: 600 > 490, so the centre moves to
                        // 300 from Point1 instead of the quarter point at 250.
                        if (Compare.GT(textSize.Width, segmentLength / 2 - 10))
                            p1 = segment.Point1 + (normalVec * (textSize.Width / 2));
                        break;

                    case Constants.borderTextLocation.LAST_QUARTER:
                        // Mirror of the first-quarter case, measured back from Point2.
                        p1 = Geo.GetCenterPoint3D(p1, segment.Point2);

                        if (Compare.GT(textSize.Width, segmentLength / 2 - 10))
                            p1 = segment.Point2 - (normalVec * (textSize.Width / 2));
                        break;
                
                }
            }

            // p2 and p3 are the label's two ends along the edge, centred on p1.
            Point p2 = p1 - (normalVec * (textSize.Width / 2));
            Point p3 = p1 + (normalVec * (textSize.Width / 2));

            // Perpendicular turned 90 degrees counter-clockwise in the XY plane; Z is dropped.
            Vector normalVecToSegment = new Vector(-normalVec.Y, normalVec.X, 0);

            // The shift equals distDashDimension times the view scale plus half the text height,
            // leaving a gap between edge and text. Example: 2 at scale 20 with text height 60
            // gives 40 + 30 = 70.
            normalVecToSegment *= main.distDashDimension * this.view.Attributes.Scale + textSize.Height / 2;

            Point p4 = p2 + normalVecToSegment;
            Point p5 = p3 + normalVecToSegment;

            bool drawOnTop = false;

            // out1 holds when at least one shifted text end and the shifted centre lie inside the
            // polygon. Grid labels (secondFile false) accept the side when it holds; opening
            // labels accept it when the shifted centre lies outside.
            bool out1 = (Geo.IsPointInsidePolygon2D(poly, p4, true) || Geo.IsPointInsidePolygon2D(poly, p5, true)) &&
                Geo.IsPointInsidePolygon2D(poly, p1 + normalVecToSegment, true);

            if ((out1 && !secondFile) || (!out1 && secondFile && !Geo.IsPointInsidePolygon2D(poly, p1 + normalVecToSegment, true)))
            {
                p2 = p4;
                p3 = p5;
                p1 += normalVecToSegment;

                drawOnTop = true;
            }
            else
            {
                // When the first side fails, the same test runs on the opposite side.
                normalVecToSegment *= -1;

                p4 = p2 + normalVecToSegment;
                p5 = p3 + normalVecToSegment;

                out1 = (Geo.IsPointInsidePolygon2D(poly, p4, true) || Geo.IsPointInsidePolygon2D(poly, p5, true)) &&
                    Geo.IsPointInsidePolygon2D(poly, p1 + normalVecToSegment, true);

                if ((out1 && !secondFile) ||
                (!out1 && secondFile && !Geo.IsPointInsidePolygon2D(poly, p1 + normalVecToSegment, true)))
                {
                    p2 = p4;
                    p3 = p5;
                    p1 += normalVecToSegment;

                    drawOnTop = true;
                }
            }

            // When neither side passes, this edge gets no label.
            if (!drawOnTop)
                break;

            //text string
            AlongLinePlacing textPlacing = new AlongLinePlacing(p2, p3);

            // The text is the rounded length formatted by ToString with the current culture.
            Text text = new Text(this.view, p1, segmentLength.ToString(), textPlacing, attributes);
            text.Insert();

            break;
        }
    }

    //method that evaluate the text width and heigth
    Size textSizeCalc(string text, Drawing.View view, Drawing.Text.TextAttributes attributes)
    {
        // Null or empty text yields a zero size and no temporary text.
        Size textSize = new Size();

        if (text != null && text.Length > 0)
        {
            //preparing temp Text
            AlongLinePlacing placingTextBox = new AlongLinePlacing(new Point(0, 0, 0), new Point(1000, 0, 0));
            // The temporary text is placed at the origin along a 1000-long line just to read its
            // bounding box width, then deleted; the height comes from font height times view scale
            // instead.
            Text textTemp = new Text(view, new Point(0, 0, 0), text, placingTextBox, attributes);
            textTemp.Insert();

            //calculating width
            textSize.Width = textTemp.GetObjectAlignedBoundingBox().Width;

            //calculating height
            textSize.Height = attributes.Font.Height * view.Attributes.Scale;

            //delete temp text
            textTemp.Delete();

            //evaluating border distance if there is a frame
            if (attributes.Frame.Type != FrameTypes.None)
            {
                // With a frame, width grows by two font heights in model units and height by twice
                // (scale + ln of that height). Font 2.5 at scale 20: border 50, factor about 23.9,
                // so width +100 and height about +47.8.
                double border = attributes.Font.Height * view.Attributes.Scale;
                double correctorFactor = view.Attributes.Scale + (Math.Log(border));

                //including border distance
                textSize.Width += 2 * border;
                textSize.Height += 2 * correctorFactor;
            }
        }

        return textSize;
    }

    //method that sets the drawing text style
    Drawing.Text.TextAttributes GetUserTextAttributes(string userAttributes)
    {
        Drawing.Text.TextAttributes textAttributes = new Drawing.Text.TextAttributes();

        // A non-empty name loads saved attributes; an empty one builds defaults: point placing,
        // minimum distance 5, search margin 1, brown Arial height 2, no frame. A null name is not
        // equal to String.Empty and takes the load branch.
        if (userAttributes != String.Empty)
            textAttributes.LoadAttributes(userAttributes);
        else
        {
            textAttributes.PreferredPlacing = PreferredTextPlacingTypes.PointPlacingType();

            PlacingDistanceAttributes minDistAttr = textAttributes.PlacingAttributes.PlacingDistance;
            double minDistAttrWidth = 5;
            minDistAttr.MinimalDistance = minDistAttrWidth;

            textAttributes.PlacingAttributes.PlacingDistance.SearchMargin = 1;

            textAttributes.Font.Color = DrawingColors.Brown;
            textAttributes.Font.Name = "Arial";
            textAttributes.Font.Height = 2;

            textAttributes.Frame.Type = FrameTypes.None;
        }

        //setting fixed position
        textAttributes.PlacingAttributes.IsFixed = true;

        //to remain quarter when modify the distance from line
        textAttributes.PlacingAttributes.PlacingQuarter.TopLeft = true;

        //disabled wrapping
        textAttributes.UseWordWrapping = false;

        // Fixed placing, top-left quarter and no wrapping are applied to loaded and default
        // attributes alike; DrawDimensions then overrides PreferredPlacing.
        return textAttributes;
    }

    #region setting print to file
    //creating and opening new file
    bool NewFileCreation()
    {
        // Returns false only when an exception is thrown while copying or writing the file.
        bool result = true;

        StreamWriter newTextFile = null;

        string modelPath = GetModelPath();

        try
        {
            FileInfo orginalFileInfo = new FileInfo(modelPath + "/standard.sbl");

            //if file exists: create new file backup
            if (orginalFileInfo.Exists)
            {
                // Any earlier backup under this name is overwritten.
                orginalFileInfo.CopyTo(modelPath + "/standard.sbl_csdr006backup", true);

                //recreate new file
                newTextFile = orginalFileInfo.CreateText();

                // Both branches write the same three fixed lines; CreateText empties an existing
                // file first.
                newTextFile.WriteLine("XXXXX4 faxpmd");
                newTextFile.WriteLine("XXXXX4 hdIDlwhnuy");
                newTextFile.WriteLine("XXXXX4 USER///%DEFAULT%");

                // False makes the end step restore from the backup.
                this.fileCreated = false;
            }

            //file doesn't exist: create new file
            else
            {
                //creating file
                newTextFile = orginalFileInfo.CreateText();

                newTextFile.WriteLine("XXXXX4 faxpmd");
                newTextFile.WriteLine("XXXXX4 hdIDlwhnuy");
                newTextFile.WriteLine("XXXXX4 USER///%DEFAULT%");

                // True makes the end step delete the created file.
                this.fileCreated = true;
            }
        }
        catch
        {
            // A failure leaves fileCreated as it was, and DrawDimensions then returns without
            // drawing.
            result = false;
        }
        finally
        {
            // close the stream       
            if (newTextFile != null)
            {
                // Flush and Close run on success and failure alike, so the file is released before
                // any text is drawn.
                newTextFile.Flush();
                newTextFile.Close();
            }
        }

        return result;
    }

    //settings for the end of file printing
    void EndFilePrinterSetting()
    {
        // Undoes NewFileCreation according to fileCreated. Any exception is caught and dropped, so
        // a failed delete or restore leaves the three-line file in place.
        string modelPath = GetModelPath();

        try
        {
            //if it hasn't to maintain file created
            if (this.fileCreated)
                File.Delete(modelPath + "/standard.sbl");

            //if it has to restore file created
            else if (!this.fileCreated)
            {
                FileInfo backupFileInfo = new FileInfo(modelPath + "/standard.sbl_csdr006backup");

                //if file exist: delete and rename
                if (backupFileInfo.Exists)
                {
                    // The backup is copied back over the file and then removed; if it is missing,
                    // the file written by NewFileCreation stays.
                    backupFileInfo.CopyTo(modelPath + "/standard.sbl", true);
                    backupFileInfo.Delete();
                }
            }
        }
        catch (Exception) { }
    }

    //get model path
    string GetModelPath()
    {
        // Returns the model folder with "/System" appended, or an empty string when reading model
        // info throws.
        string modelPath = "";

        try
        {
            modelPath = this.model.GetInfo().ModelPath + "/System";
        }
        catch (Exception)
        {
            modelPath = "";
        }

        return modelPath;
    }
    #endregion
}
