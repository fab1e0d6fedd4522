/*
 * Builds and draws an ordinate-dimension note in a Tekla Structures drawing view. The note is a
 * leader of up to three straight segments running from a picked point to a text label, and the
 * label shows that point's coordinate along one axis of a user coordinate system (UCS). The
 * constructor stores the UCS, the two picked points and the offset settings. DrawNote then runs
 * CountNoteVectors (note axes and the measured axis), CountLabelVectors (text angle and side) and
 * CountAllPoints (the four leader points), and only then inserts the lines and the text. Computed
 * points are cached in fields and recomputed only while the pvChanged flag is set, which
 * CountAllPoints raises and clears around its work. The label size and the formatted value come
 * from temporary drawing objects that are inserted into the view and deleted again.
 */
using System;
using System.Collections.Generic;
using Tekla.Structures.Geometry3d;
using T3D = Tekla.Structures.Geometry3d;
using Tekla.Structures.Drawing;
using TDRAW = Tekla.Structures.Drawing;
using pelnovel;
//
namespace CS_Ordinate_dim_function_Net_m035
{
    /// <summary>
    /// The OrdinateDimensionNote class.
    /// </summary>
    public class OrdinateDimensionNote
    {
        // default private variables ---------------- ---------------------
        private View pvView = null;                                 //represents the drawing view
        /// <summary>
        /// True means the cached note points must be recomputed; the constructor clears it and
        /// CountAllPoints sets it for the length of one recomputation.
        /// </summary>
        private bool pvChanged = true;           // set when new noteline points are set
        // must count new vectors and points
        private Point pvUcsOrigin = null; // represents origin of ucs coordinate system
        /// <summary>
        /// Unit vectors built from the UCS angle; the Y axis is made from the angle plus 90
        /// degrees, so the two axes are always perpendicular.
        /// </summary>
        private Vector pvUcsAxisX = null; // an vector of X axis of ucs
        private Vector pvUcsAxisY = null; // an vector of Y axis of ucs
        /// <summary>
        /// Set by CountNoteVectors to plus or minus one of the UCS axes; it is null until that
        /// method has run, and every point getter depends on it.
        /// </summary>
        private Vector pvNoteVector = null; // local X axis of the noteline
        private Vector pvNoteNormalVector = null;// local Y axis of the noteline
        /// <summary>
        /// p2 minus p1; only its direction is used, when CountNoteVectors chooses the note axes.
        /// </summary>
        private Vector pvNoteLineVector = null; // direction from the picked start point to the picked end point
        private Vector pvNoteLabelVector = null;// != local x. depends on pvNoteLabelPosition
        /// <summary>
        /// Degrees; set by CountLabelVectors and copied into the text attributes the first time
        /// DimensionTextAttributes is read, so later changes do not reach the cached attributes.
        /// </summary>
        private double pvNoteLabelAngle = 0.0; // angle for text
        private Point pvNoteLinePoint = null; // an noteline start point - Global World Coordinate system
        private Point pvNoteLabelPoint = null; // an EndPoint of noteline
        //----------------------------------------------------------------------
        private double pvSlopedAngle;       // sloped angle of scale
        /// <summary>
        /// Multiplied by the view scale in SloppedDistance for the NOTE_PARALLEL note type.
        /// </summary>
        private double pvUserSloppedDistance; // user setted sloped distance
        /// <summary>
        /// Multiplied by the view scale to push the leader start along the note X axis away from
        /// p1.
        /// </summary>
        private double pvp1_distance;       // distance from The elementlines and point pvNoteLinePoint
        /// <summary>
        /// Multiplied by pvKoef to pull the shift-up point back from p2 along the note X axis.
        /// </summary>
        private double pvp2_distance;       // distance from The elementlines and point pvNoteLabelPoint
        private OrdinateDimensionNoteType pvOrdinateDimensionNoteType; // type of the noteline 
        //Ordinate dimension format values
        private double pvKoef = 1.0;         // connection between the UCF of drawing scale and mm
        //Points of the noteline
        private Point localpoint3 = null;
        /// <summary>
        /// Cached results of the four point getters: 3 is the start, 4 the end, 1 the shift-up and
        /// 2 the shift-down point; each is returned unchanged while pvChanged is false.
        /// </summary>
        private Point localpoint4 = null;
        private Point localpoint1 = null;
        private Point localpoint2 = null;
        //----------------------------------------------
        private double localSlopedDistance; // len of sloped line into noteline
        //Vector for draw text on dimension line point counted
        private Vector pvNoteLabelNormalVector = null;
        /// <summary>
        /// Built lazily and cached by DimensionAttributesAllParam from the attribute set named in
        /// pvDimAttr.
        /// </summary>
        private TDRAW.StraightDimensionSet.StraightDimensionSetAttributes pvdimsetat;
        /// <summary>
        /// Built lazily and cached by DimensionTextAttributes from the dimension font and the label
        /// angle.
        /// </summary>
        private TDRAW.Text.TextAttributes pvtextattributes;
        private String pvDimAttr = null; //ordinatesloped...
        /// <summary>
        /// Zero means not yet measured; pvUserHeightLabel and pvUserWidthLabel fill both sizes from
        /// one temporary text object.
        /// </summary>
        private double pvTextSizeHeight = 0.0;
        private double pvTextSizeWidth = 0.0;
        /// <summary>
        /// TOP and BOTTOM put the label on one side of the leader and lengthen the leader by the
        /// label width; MIDDLE ends the leader at p2 and gives no side offset.
        /// </summary>
        private OrdinateDimensionLabelPosition pvOrdinateDimensionLabelPosition;
        //
        private bool pvIsDimDirect = true; // value measured along UCS X axis or along UCS Y axis
        //
        #region Constructors    //ordinate dimension constructor
        /// <summary>
        /// Constructor for the ordinate dimension note
        /// </summary>
        public OrdinateDimensionNote (
                                        double ucsOriginX,  // X coord of ucs origin
                                        double ucsOriginY,  // Y coord of ucs origin
                                        double ucsAngle,    // angle in degreees - to the axis X s coordinate system of ucs
                                        Point p1, // picked start point
                                        Point p2, // picked end point
                                        double _sloppedAngle, // degree
                                        double sloppedDist,
                                        double p1_dist,
                                        double p2_dist,
                                        OrdinateDimensionNoteType odt,
                                        OrdinateDimensionLabelPosition olp,
                                        String dimAttr
                                     )
        {
            // With either point null nothing is assigned: the UCS axes and points stay null,
            // IsValid returns false and pvChanged stays true, so every getter returns its null or
            // zero default.
            if (p1 != null && p2 != null)
            {
                // Cleared here, so the point getters return their cached nulls until
                // CountAllPoints runs with the flag set again; the single-argument overload always
                // sets it.
                pvChanged = false;
                //UCS ------------------------
                pvUcsOrigin = UcsOriginFromPoint (ucsOriginX, ucsOriginY); // from GUI
                // The origin X and Y are passed to the helper but cancel out there; only ucsAngle
                // decides the axis direction.
                pvUcsAxisX = UcsVectorFromPointAndAngle (ucsOriginX, ucsOriginY, ucsAngle);//from GUI - valid from ucs Global corgdate system
                pvUcsAxisY = UcsVectorFromPointAndAngle (ucsOriginX, ucsOriginY, ucsAngle + 90.0);//from GUI - valid from ucs Global corgdate system
                //Dim line element
                pvNoteLinePoint = p1; // Poistion picked on the drawing
                pvNoteLabelPoint = p2; // Poistion picked on the drawing - for text box
                pvNoteLineVector = new Vector (pvNoteLabelPoint - pvNoteLinePoint); // directional vectro by line
                pvp1_distance = p1_dist; //displacement of text - eccentricity
                pvp2_distance = p2_dist;
                pvOrdinateDimensionNoteType = odt;
                // Reset to 1.0; ViewAttributesScale overwrites it with the real view scale once a
                // view has been set.
                pvKoef = 1.0;
                pvSlopedAngle = _sloppedAngle;
                pvUserSloppedDistance = sloppedDist;
                // The attribute objects and the measured text size are left empty so they are
                // built on first use, after pvDimAttr and the label angle are known.
                pvdimsetat = null;
                pvtextattributes = null;
                pvDimAttr = dimAttr;
                pvTextSizeHeight = 0.0;
                pvTextSizeWidth = 0.0;
                pvOrdinateDimensionLabelPosition = olp;
                pvNoteLabelAngle = 0.0;
            }
        }
        #endregion //Constructors

        #region Properties
        /// <summary>
        /// The View associated with the ordinate dimension.
        /// </summary>
        public View View
        {
            get
            {
                return pvView;
            }
            set
            {
                pvView = value;
            }
        }
        // View attributes
        private double ViewAttributesScale
        {
            get
            {
                View view = this.View;
                if (view != null)
                {
                    // Caches the scale in pvKoef as a side effect; NoteLineShiftUpPoint reads
                    // pvKoef directly and so relies on this getter having run first. Without a
                    // view, the last cached value is returned, which starts at 1.0.
                    pvKoef = pvView.Attributes.Scale;
                }
                return pvKoef;
            }
        }
        // local X vector translated to NoteVector coordinate system
        private Vector pvNoteLocalX
        {
            get
            {
                // Both local-axis getters return the vectors that CountNoteVectors last stored, so
                // they stay null until it runs.
                if (this.IsChanged () == true)
                {
                    this.IsValid ();
                }
                return pvNoteVector;
            }
        }
        // local Y vector translated to NoteVector cordinate system
        private Vector pvNoteLocalY
        {
            get
            {
                if (this.IsChanged() == true)
                {
                    this.IsValid ();
                }
                return pvNoteNormalVector;
            }
        }
        /// <summary>
        /// The displayed dimension value.
        /// </summary>
        public double DimensionValue // in UCS axis
        {
            get
            {
                double value = 0.0;

                // pvIsDimDirect is set by CountNoteVectors, and its default of true measures along
                // UCS X. Example: origin (100, 50), UCS angle 0, p1 (300, 80): with the flag false
                // the value is 80 − 50 = 30 along UCS Y; with it true, 300 − 100 = 200 along UCS
                // X. The picked p1 is measured, not the shifted start point.
                if (pvIsDimDirect == false)
                {
                    // Subtracting the origin's projection from the point's projection gives the
                    // signed distance of p1 from the origin along the chosen axis.
                    double d = pvUcsAxisY.GetNormal ().Dot (
                new Vector (pvUcsOrigin)); //dot multiplication
                    value = pvUcsAxisY.GetNormal ().Dot (
                new Vector (pvNoteLinePoint)) - d; //dot multiplication
                }
                else
                {
                    double a = pvUcsAxisX.GetNormal ().Dot (
                new Vector (pvUcsOrigin));
                    value = pvUcsAxisX.GetNormal ().Dot (
                new Vector (pvNoteLinePoint)) - a;
                }

                return value;
            }
        }
        /// <summary>
        /// The displayed dimension value.
        /// </summary>
        public String DimensionValueString // in UCS axis
        {
            get
            {
                bool isSign = false;
                String retStr = String.Empty;
                double dm = DimensionValue; //local variable ' copy'
                // A value equal to zero within Compare's tolerance skips the drawing round-trip
                // and reports ".00" directly.
                if (Compare.EQ (dm, 0.0) == true)
                {
                    retStr = (".00");
                }
                else
                {
                    // The sign is remembered here because any leading + or − in the drawing's
                    // formatted string is trimmed below, and the minus is added back from this
                    // flag.
                    if (dm < 0.0)
                    {
                        isSign = true;
                    }

                    Point point0 = new Tekla.Structures.Geometry3d.Point (0.0, 0.0, 0.0);
                    Point pointDoor = new Tekla.Structures.Geometry3d.Point (dm, 0.0, 0.0);
                    // A temporary straight dimension of length dm along global X, inserted with
                    // the note's dimension attributes, lets the drawing apply its own unit and
                    // precision formatting to the value.
                    StraightDimension comand = new StraightDimension (View, point0, pointDoor,
                                                new Vector (0.0, 1.0, 0.0), 0.0,
                                                DimensionAttributesAllParam);
                    comand.Insert ();
                    retStr = comand.Value.GetUnformattedString (); //eg "\T+1.23\T"
                    // Following the example above, "\T+1.23\T" has length 9, so Substring(2, 5)
                    // gives "+1.23" and trimming the sign leaves "1.23". Strings of four
                    // characters or fewer leave nothing between the two-character wrappers, so
                    // ".00" is used.
                    if (retStr.Length > 4)
                    {
                        retStr = retStr.Substring (2, retStr.Length - 4).TrimStart ('+', '-'); //leave "1.23" from the previous eg

                        if (isSign == true)
                        {
                            retStr = "-" + retStr;
                        }
                    }
                    else
                    {
                        retStr = (".00");
                    }
                    // Removing the temporary dimension leaves the drawing as it was. Every read of
                    // this property repeats the insert and delete, and pvUserHeightLabel,
                    // pvUserWidthLabel and DrawDimensionText each read it.
                    comand.Delete (); //delete temporary drawing object
                }
                return retStr;
            }
        }
        /// <summary>
        /// Formatting is not implemented - returns an empty string.
        /// </summary>
        public String GetPrecisionFormatValueString (double value)
        {
            String retStr = String.Empty;
            TDRAW.DimensionSetBaseAttributes.DimensionFormatAttributes df = new TDRAW.DimensionSetBaseAttributes.DimensionFormatAttributes ();
            TDRAW.DimensionSetBaseAttributes.DimensionValueType a = this.DimensionAttributesAllParam.DimensionType;
            return retStr;
        }
        /// <summary>
        /// The read only Attributes of the dimension
        /// </summary>
        private TDRAW.StraightDimensionSet.StraightDimensionSetAttributes DimensionAttributesAllParam
        {
            get
            {
                // Built once and cached, so every later caller shares the same attributes object.
                if (pvdimsetat != null) // if there exists an instance of the attribute object
                {
                    return pvdimsetat; // return the allready defined attributes
                }

                TDRAW.ModelObject modelObject = null;

                // A null model object leaves the attributes unattached to any model part;
                // pvDimAttr names the saved attribute set to load.
                pvdimsetat = new TDRAW.StraightDimensionSet.StraightDimensionSetAttributes (
                                                            modelObject, // No associativity
                                                            pvDimAttr); //reads dimension during the loaded plugin
                return pvdimsetat;
            }
        }
        /// <summary>
        /// Returns text attributes of straight dimension
        /// </summary>
        private TDRAW.Text.TextAttributes DimensionTextAttributes
        {
            get
            {
                // Cached after the first build, and the Angle captured is pvNoteLabelAngle at that
                // moment. CountLabelVectors must therefore run before the first read; DrawNote
                // keeps that order, and NoteLineEndPoint reaches this getter through
                // pvUserWidthLabel.
                if (pvtextattributes != null)
                {
                    return pvtextattributes;
                }

                TDRAW.StraightDimensionSet.StraightDimensionSetAttributes d = DimensionAttributesAllParam;

                // If the dimension attributes are null, nothing is cached and null is returned, so
                // the next read tries again.
                if (d != null)
                {
                    //STRAIGHT dimesion font attributes for dimesion opbject
                    TDRAW.Text.TextAttributes ta = new TDRAW.Text.TextAttributes ()
                    {
                        Font = d.Text.Font,      //text font attributes
                        Frame =
                        {
                            Type = TDRAW.FrameTypes.None,          //text frame
                        },
                        ArrowHead =
                        {
                           ArrowPosition = TDRAW.ArrowheadPositions.None //no
                        },
                        PlacingAttributes =
                        {
                            IsFixed = true
                        },
                        PreferredPlacing =
                                    TDRAW.PreferredTextPlacingTypes.PointPlacingType (), //text location on drawing
                        Angle = pvNoteLabelAngle
                    };

                    pvtextattributes = ta;
                }//if d !null

                return pvtextattributes;
            }
        }
        private double pvUserHeightLabel
        {
            get
            {
                double height = pvTextSizeHeight; //local variable
                // Measurement happens only while the cached height is zero, so a measured box of
                // zero height is measured again on each read. Both sizes are filled at once, so an
                // earlier read of pvUserWidthLabel already satisfies this getter.
                if (height == 0.0 && DimensionValueString.Length > 0)
                {
                    // The measuring text copies the font, frame, arrow and angle of
                    // DimensionTextAttributes, so its box matches the label that DrawDimensionText
                    // later inserts.
                    TDRAW.Text.TextAttributes ta = new TDRAW.Text.TextAttributes ()
                    {
                        Font = DimensionTextAttributes.Font,    //text font attributes
                        Frame =
                        {
                            Type =
                                DimensionTextAttributes.Frame.Type,          //text frame
                        },
                        ArrowHead =
                        {
                           ArrowPosition =
                           DimensionTextAttributes.ArrowHead.ArrowPosition //no
                        },
                        PlacingAttributes =
                        {
                            IsFixed = true
                        },
                        PreferredPlacing =
                                    TDRAW.PreferredTextPlacingTypes.PointPlacingType (), //text location on drawing
                        Angle = DimensionTextAttributes.Angle
                    };
                    // Inserted at the view origin; only the size of its box is used, so its
                    // position does not matter.
                    Tekla.Structures.Drawing.Text wt = new Tekla.Structures.Drawing.Text (View, new Point (0.0, 0.0, 0.0), DimensionValueString, ta);
                    wt.Insert ();
                    wt.Select ();

                    // In an object-aligned box the width runs along the text direction and the
                    // height across it, whatever the text angle.
                    RectangleBoundingBox retBox = wt.GetObjectAlignedBoundingBox ();
                    pvTextSizeHeight = retBox.Height; //local Y direction - above/below the dimesion line
                    pvTextSizeWidth = retBox.Width;
                    wt.Delete (); //delete TEMPORARY drawing object

                }
                return pvTextSizeHeight;
            }
        }
        private double pvUserWidthLabel
        {
            get
            {
                double width = pvTextSizeWidth; // dimension local X axis direction value
                // Same measurement as pvUserHeightLabel; whichever getter runs first fills both
                // cached sizes.
                if (width == 0.0 && DimensionValueString.Length > 0)
                {
                    TDRAW.Text.TextAttributes ta = new TDRAW.Text.TextAttributes ()
                    {
                        Font = DimensionTextAttributes.Font,    //text font attributes
                        Frame =
                        {
                            Type =
                                DimensionTextAttributes.Frame.Type,          //text frame
                        },
                        ArrowHead =
                        {
                           ArrowPosition =
                           DimensionTextAttributes.ArrowHead.ArrowPosition //no
                        },
                        PlacingAttributes =
                        {
                            IsFixed = true
                        },
                        PreferredPlacing =
                                    TDRAW.PreferredTextPlacingTypes.PointPlacingType (), //text location on drawing
                        Angle = DimensionTextAttributes.Angle
                    };

                    Tekla.Structures.Drawing.Text wEmbedded = new Tekla.Structures.Drawing.Text (View, new Point (0.0, 0.0, 0.0), DimensionValueString, ta);
                    wEmbedded.Insert ();
                    wEmbedded.Select ();

                    RectangleBoundingBox retBox = wEmbedded.GetObjectAlignedBoundingBox ();

                    pvTextSizeHeight = retBox.Height;
                    pvTextSizeWidth = retBox.Width;

                    wEmbedded.Delete (); //delete temporary drawing object

                }
                return pvTextSizeWidth;
            }
        }
        // point from coordinates
        private T3D.Point UcsOriginFromPoint (double xx, double yy)
        {
            // The UCS origin lies in the drawing plane at Z = 0.
            return new Point (xx, yy, 0);
        }
        //   vector from local coordinstetes
        private Vector UcsVectorFromPointAndAngle (double xx, double yy, double dd)
        {
            // Produces the unit direction for an angle in degrees from a 1000-unit X leg and a
            // tangent-derived Y leg, with their signs chosen by quadrant; xx and yy only place p0,
            // which cancels out.
            double v1 = xx;
            double v2 = yy;
            double v3 = dd;
            // Any angle from −360 upward maps into [0, 360), e.g. −30 becomes 330; below −360 the
            // remainder stays negative, no quadrant branch matches and both signs stay +1.
            v3 = (v3 + 360.0) % 360.0;
            int s_x = 1;
            int s_y = 1;
            double tglen = 1000.0;
            // Example for 30 degrees: a = |tan 30°| × 1000 ≈ 577.35, and first-quadrant signs give
            // (1000, 577.35), normalised to about (0.866, 0.5). For 120 degrees, a ≈ 1732.05 with
            // signs (−1, +1), giving about (−0.5, 0.866).
            double a = Math.Abs (Math.Tan (v3 * Constants.DEG_TO_RAD) * tglen);
            Point p0 = new Point (v1, v2, 0);
            if (v3 >= 0.0 && v3 < 90.0)
            {
                s_x = 1;
                s_y = 1;
            }
            else if (v3 >= 90.0 && v3 < 180.0)
            {
                // At exactly 90 degrees the tangent is enormous, so after normalising the −1000 X
                // leg becomes negligible and the result is close to (0, 1).
                s_x = -1;
                s_y = 1;
            }
            else if (v3 >= 180.0 && v3 < 270.0)
            {
                s_x = -1;
                s_y = -1;
            }
            else if (v3 >= 270.0 && v3 < 360.0)
            {
                s_x = 1;
                s_y = -1;
            }
            Vector v = new Vector (new Point (p0 + new Point (tglen * s_x, a * s_y, 0)) - p0);
            return v.GetNormal ();

        }
        /// <summary>
        ///  The start point of the noteline.
        /// </summary>
        public Point NoteLineStartPoint
        {
            get
            {
                // Recomputed only while pvChanged is set; otherwise the cached localpoint3 is
                // returned, which is null before the first computation.
                if (this.IsChanged () == true)
                {
                    if (this.IsValid () == true) // if all points are initialized calular count
                    {
                        // Example: p1 (0, 0), note X axis (1, 0, 0), p1_dist 5 and view scale 20
                        // give a start point of (100, 0, 0).
                        localpoint3 = (Point)(pvNoteLinePoint + (Point)(pvNoteLocalX.GetNormal () * (pvp1_distance * ViewAttributesScale)));
                    }
                }
                return localpoint3;
            }
        }
        /// <summary>
        /// The end point of the noteline.
        /// </summary>
        public Point NoteLineEndPoint
        {
            get
            {
                if (this.IsChanged () == true)
                {
                    if (this.IsValid () == true) // if all points are initialized calular count
                    {
                        double moveDistanceFromDimLineEnd = 0.0;
                        // TOP, BOTTOM and any other value extend the leader past p2 by the
                        // measured label width, so the label sits over the last segment; MIDDLE
                        // ends the leader at p2. Reading pvUserWidthLabel here may insert and
                        // delete a temporary text object.
                        switch (pvOrdinateDimensionLabelPosition)
                        {
                            case OrdinateDimensionLabelPosition.TOP:
                                moveDistanceFromDimLineEnd = pvUserWidthLabel;
                                break;
                            case OrdinateDimensionLabelPosition.BOTTOM:
                                moveDistanceFromDimLineEnd = pvUserWidthLabel;
                                break;
                            case OrdinateDimensionLabelPosition.MIDDLE:
                                moveDistanceFromDimLineEnd = 0.0;
                                break;
                            default:
                                moveDistanceFromDimLineEnd = pvUserWidthLabel;
                                break;
                        }
                        localpoint4 = (Point)(pvNoteLabelPoint + (Point)(pvNoteLocalX.GetNormal () * moveDistanceFromDimLineEnd));
                    }
                }
                return localpoint4;
            }
        }
        /// <summary>
        /// The shifted UP noteline point.
        /// </summary>
        public Point NoteLineShiftUpPoint
        {
            get
            {
                // Unlike the other point getters, this one ignores pvChanged and recomputes on
                // every read.
                if (this.IsValid () == true) // if all points are initialized calular count
                {
                    // Uses pvKoef rather than ViewAttributesScale, so it relies on the scale
                    // already being cached; CountAllPoints reads the start point first, which
                    // caches it. Example: p2 (400, 100), note X (1, 0, 0), p2_dist 2 and scale 20
                    // give (360, 100, 0).
                    localpoint1 = (Point)(pvNoteLabelPoint - (Point)(pvNoteLocalX.GetNormal () * (pvp2_distance * pvKoef)));
                }
                return localpoint1;
            }
        }
        /// <summary>
        /// The shifted DOWN noteline point.
        /// </summary>
        public Point NoteLineShiftDownPoint
        {
            get
            {
                if (this.IsChanged () == true)
                {
                    if (this.IsValid () == true) // if all points are initialized calular count
                    {
                        // proj2 is the distance along the note X axis from the start point to the
                        // shift-up point. The shift-down point is placed that far from the start,
                        // minus the sloped length, so the segment from shift-down to shift-up
                        // carries the slope. Example: start (100, 0), shift-up (400, 60), sloped
                        // 50: proj2 = 300 and shift-down is (350, 0).
                        double proj1 = pvNoteLocalX.GetNormal ()
                                        .Dot (new Vector (NoteLineStartPoint));

                        double proj2 = Math.Abs (pvNoteLocalX.GetNormal ()
                                        .Dot (new Vector (NoteLineShiftUpPoint)) - proj1);

                        double localSlopedDistanceLoc = SloppedDistance;

                        // A slope longer than the available run is set to zero. This puts
                        // shift-down directly across from shift-up, so the connecting segment runs
                        // along the note Y axis.
                        if (localSlopedDistanceLoc > proj2)
                        {
                            localSlopedDistanceLoc = 0.0; //if too big len - line into sloped point is removed
                        }

                        localpoint2 = (Point)(NoteLineStartPoint + (Point)(pvNoteLocalX.GetNormal () * (proj2 - localSlopedDistanceLoc)));
                    }
                }
                return localpoint2;
            }
        }
        /// <summary>
        /// The User sloped distance
        /// </summary>
        public double SloppedDistance
        {
            get
            {
                if (this.IsChanged () == true)
                {
                    if (IsValid () == true)
                    {
                        // NOTE_PARALLEL uses the user length times the view scale. ANGLE divides
                        // the sideways gap between p1 and p2 along the note Y axis by tan of the
                        // slope angle. Example: a gap of 100 at 45 degrees gives 100, and at 60
                        // degrees gives about 57.7.
                        if (pvOrdinateDimensionNoteType == OrdinateDimensionNoteType.NOTE_PARALLEL)
                        {
                            localSlopedDistance = pvUserSloppedDistance * ViewAttributesScale;
                        }
                        else
                        {
                            // For any other note type the previous value is kept, which starts at
                            // 0.
                            if (pvOrdinateDimensionNoteType == OrdinateDimensionNoteType.ANGLE) //calc line _sloped_distance
                            {
                                double proj1 = pvNoteLocalY.GetNormal ().Dot (new Vector (pvNoteLinePoint));
                                double proj2 = pvNoteLocalY.GetNormal ().Dot (new Vector (pvNoteLabelPoint)) - proj1;
                                // Double division does not throw, so an angle of 0 with a nonzero
                                // gap yields an infinite distance instead of reaching the catch;
                                // NoteLineShiftDownPoint then treats it as too long and uses 0.
                                try { localSlopedDistance = proj2 / (Math.Tan (Constants.DEG_TO_RAD * pvSlopedAngle)); }
                                catch
                                {
                                    localSlopedDistance = 0.0;
                                }
                            }
                        }
                    }
                }
                // Like the points, this is cached and recomputed only while pvChanged is set, so
                // it must be read inside CountAllPoints' recompute window; NoteLineShiftDownPoint
                // does so.
                return localSlopedDistance;
            }
        }
        /// <summary>
        /// Method to determine if the ordinate dimension lines has been changed
        /// </summary>
        /// <returns>
        /// Boolean true if point changed - must be counted again
        /// </returns>
        public Boolean IsChanged () {return pvChanged; }
        /// <summary>
        /// Method to determine if the noteline are valid.
        /// </summary>
        /// <returns>
        /// boolean value indicaiting whether the noteline are valid
        /// </returns>
        public Boolean IsValid()
        {
            // Only the UCS axes and the two picked points are checked, not the note vectors from
            // CountNoteVectors, so getters that use those vectors still need that method to have
            // run.
            Boolean valid = true;
            if (pvUcsAxisX == null || pvUcsAxisY == null) { valid = false; }
            if (pvNoteLinePoint == null || pvNoteLabelPoint == null) { valid = false; }
            return valid;
        }
        #endregion
        /// <summary>
        ///  overloaded fantioption
        /// Organises the noteline points and classifies it into 8 different 
        /// positions/categories in the coordinate     
        /// system using vectors
        /// </summary>
        public bool CountAllPoints (View view)
        {
            // Always forces a full recompute.
            return CountAllPoints (view: view, changedValue: true);
        }
        /// <summary>
        /// Organises the noteline points and classifies it into 8 different 
        /// positions/categories in the coordinate     
        /// system using vectors
        /// </summary>
        public bool CountAllPoints (View view, bool changedValue)
        {
            // Setting the flag first makes each getter below recompute instead of returning its
            // cache. The order matters: the shift-up point uses the scale cached by the start
            // point, and the shift-down point reads both the start and shift-up points.
            this.pvChanged = changedValue;
            // Without a view nothing is recomputed, but the flag is still cleared and validity is
            // still returned.
            if(view!=null)
            {
                Point p3 = NoteLineStartPoint; //line into data - pointer to count
                Point p4 = NoteLineEndPoint;
                Point p1 = NoteLineShiftUpPoint;
                Point p2 = NoteLineShiftDownPoint;
            }
            if (this.IsChanged () == true)
            {
                // Clearing the flag freezes the computed points until the next call with
                // changedValue true.
                pvChanged=false;
            }
            return this.IsValid ();
        }
        /// <summary>
        /// Count vectors for ordinate dimension text
        /// </summary>
        public void CountLabelVectors()
        {
            // Chooses the text angle and the side the label sits on from the note X vector's angle
            // to global X (angle1) and to global Y (angle2), so CountNoteVectors must have set
            // pvNoteVector first. Exact-axis cases return early; otherwise angle1 is split into
            // 45-degree ranges that decide how the note vector is rotated for the side offset.
            if (IsValid() == true) 
            {
                Vector testAxisX = new Vector(1.0, 0.0, 0.0); // valid as GLOBAL KOORINATE SYSTEM X axis
                Vector testAxisY = new Vector(0.0, 1.0, 0.0); // valid in GLOBAL KOORINATE SYSTEM  Y axis

                //--------------------------------------------------
                double angle1 = GetAngleBetween2Vectors(testAxisX, pvNoteVector);//angle between axis X and line
                double angle2 = GetAngleBetween2Vectors(testAxisY, pvNoteVector);//angle between axis Y and line

                // Stored before the text attributes are first built, since DimensionTextAttributes
                // copies this angle only once.
                pvNoteLabelAngle = angle1; //text angle counter in GLOBAL

                pvNoteLabelVector = new Vector(pvNoteVector); // setting basic vector with which we are getting
                //new vector to display the ordinate text
                pvNoteLabelNormalVector = new Vector(0.0, 0.0, 0.0);

                // For a note along global +X, TOP lifts the label toward +Y, BOTTOM toward −Y, and
                // MIDDLE uses a zero offset.
                if (Compare.EQ(angle1, 0.0) == true)
                {
                    if (pvOrdinateDimensionLabelPosition == OrdinateDimensionLabelPosition.TOP)
                        pvNoteLabelNormalVector = new Vector(testAxisY);
                    else if (pvOrdinateDimensionLabelPosition == OrdinateDimensionLabelPosition.BOTTOM)
                        pvNoteLabelNormalVector = new Vector(testAxisY) * (-1);
                    else if (pvOrdinateDimensionLabelPosition == OrdinateDimensionLabelPosition.MIDDLE)
                        pvNoteLabelNormalVector = new Vector(0.0, 0.0, 0.0);

                    pvNoteLabelVector = new Vector(pvNoteVector);
                    return;
                }

                // For a note along global ±Y, the text runs up global Y and TOP moves it toward
                // −X.
                if (Compare.EQ(angle1, 90.0) == true)
                {
                    if (Compare.EQ(angle2, 180.0) == true || Compare.EQ(angle2, 0.0) == true)
                    {
                        if (pvOrdinateDimensionLabelPosition == OrdinateDimensionLabelPosition.TOP)
                            pvNoteLabelNormalVector = new Vector(testAxisX) * (-1);
                        else if (pvOrdinateDimensionLabelPosition == OrdinateDimensionLabelPosition.BOTTOM)
                            pvNoteLabelNormalVector = new Vector(testAxisX);
                        else if (pvOrdinateDimensionLabelPosition == OrdinateDimensionLabelPosition.MIDDLE)
                            pvNoteLabelNormalVector = new Vector(0.0, 0.0, 0.0);

                        pvNoteLabelVector = new Vector(testAxisY);
                        return;
                    }
                }
                // For a note along global −X, the text is set to run along +X, with TOP toward +Y.
                if (Compare.EQ(angle1, 180.0) == true && Compare.EQ(angle2, 90.0) == true)
                {
                    if (pvOrdinateDimensionLabelPosition == OrdinateDimensionLabelPosition.TOP)
                        pvNoteLabelNormalVector = new Vector(testAxisY);
                    else if (pvOrdinateDimensionLabelPosition == OrdinateDimensionLabelPosition.BOTTOM)
                        pvNoteLabelNormalVector = new Vector(testAxisY) * (-1);
                    else if (pvOrdinateDimensionLabelPosition == OrdinateDimensionLabelPosition.MIDDLE)
                        pvNoteLabelNormalVector = new Vector(0.0, 0.0, 0.0);

                    pvNoteLabelVector = new Vector(testAxisX);
                    return;
                }
                if (Compare.EQ(angle1, 90.0) == true && Compare.EQ(angle2, 0.0) == true)
                {
                    if (pvOrdinateDimensionLabelPosition == OrdinateDimensionLabelPosition.TOP)
                        pvNoteLabelNormalVector = new Vector(testAxisX) * (-1);
                    else if (pvOrdinateDimensionLabelPosition == OrdinateDimensionLabelPosition.BOTTOM)
                        pvNoteLabelNormalVector = new Vector(testAxisX);
                    else if (pvOrdinateDimensionLabelPosition == OrdinateDimensionLabelPosition.MIDDLE)
                        pvNoteLabelNormalVector = new Vector(0.0, 0.0, 0.0);

                    pvNoteLabelVector = new Vector(testAxisY);
                    return;
                }
                // In 0–45 degrees the label vector stays pvNoteVector. Example: note vector (0.8,
                // −0.6, 0) gives angle1 ≈ 36.87 and angle2 ≈ 126.87, so the text angle becomes
                // −36.87, and TOP uses (−Y, X) = (0.6, 0.8), the note vector turned 90 degrees
                // counter-clockwise.
                if (Compare.GE(angle1, 0.0) == true && Compare.LT(angle1, 45.0) == true)
                {
                    if (Compare.GE(angle2, 90.0) == true)
                    {
                        // An angle2 of 90 or more means the note vector points toward −Y; since
                        // angle1 has no sign, the sign is applied here so the text turns the same
                        // way.
                        pvNoteLabelAngle = pvNoteLabelAngle * (-1);
                    }
                    if (pvOrdinateDimensionLabelPosition == OrdinateDimensionLabelPosition.TOP)
                        pvNoteLabelNormalVector = new Vector(pvNoteVector.Y * (-1), pvNoteVector.X, 0.0);
                    else if (pvOrdinateDimensionLabelPosition == OrdinateDimensionLabelPosition.BOTTOM)
                        pvNoteLabelNormalVector = new Vector(pvNoteVector.Y, pvNoteVector.X * (-1), 0.0);
                    else if (pvOrdinateDimensionLabelPosition == OrdinateDimensionLabelPosition.MIDDLE)
                        pvNoteLabelNormalVector = new Vector(0.0, 0.0, 0.0);

                    return;
                }
                // For an in-plane unit vector in 45–90 degrees, angle2 is either 45 or less
                // (pointing toward +Y) or 135 or more (toward −Y), so one of the two branches
                // applies; only the downward one negates the text angle.
                if (Compare.GE(angle1, 45.0) == true && Compare.LT(angle1, 90.0) == true)
                {
                    if (Compare.GE(angle2, 135.0) == true)
                    {
                        if (pvOrdinateDimensionLabelPosition == OrdinateDimensionLabelPosition.TOP)
                            pvNoteLabelNormalVector = new Vector(pvNoteVector.Y * (-1), pvNoteVector.X, 0.0);
                        else if (pvOrdinateDimensionLabelPosition == OrdinateDimensionLabelPosition.BOTTOM)
                            pvNoteLabelNormalVector = new Vector(pvNoteVector.Y, pvNoteVector.X * (-1), 0.0);
                        else if (pvOrdinateDimensionLabelPosition == OrdinateDimensionLabelPosition.MIDDLE)
                            pvNoteLabelNormalVector = new Vector(0.0, 0.0, 0.0);

                        pvNoteLabelAngle = pvNoteLabelAngle * (-1);
                    }
                    else
                    if (Compare.LE(angle2, 45.0) == true)
                    {
                        if (pvOrdinateDimensionLabelPosition == OrdinateDimensionLabelPosition.TOP)
                            pvNoteLabelNormalVector = new Vector(pvNoteVector.Y * (-1), pvNoteVector.X, 0.0);
                        else if (pvOrdinateDimensionLabelPosition == OrdinateDimensionLabelPosition.BOTTOM)
                            pvNoteLabelNormalVector = new Vector(pvNoteVector.Y, pvNoteVector.X * (-1), 0.0);
                        else if (pvOrdinateDimensionLabelPosition == OrdinateDimensionLabelPosition.MIDDLE)
                            pvNoteLabelNormalVector = new Vector(0.0, 0.0, 0.0);
                    }
                    return;
                }
                // In 90–135 degrees the rotations swap relative to 0–90: TOP uses (Y, −X), the
                // note vector turned 90 degrees clockwise.
                if (Compare.GE(angle1, 90.0) == true && Compare.LT(angle1, 135.0) == true)
                {
                    if (Compare.GE(angle2, 135.0) == true)
                    {
                        if (pvOrdinateDimensionLabelPosition == OrdinateDimensionLabelPosition.TOP)
                            pvNoteLabelNormalVector = new Vector(pvNoteVector.Y, pvNoteVector.X * (-1), 0.0);
                        else if (pvOrdinateDimensionLabelPosition == OrdinateDimensionLabelPosition.BOTTOM)
                            pvNoteLabelNormalVector = new Vector(pvNoteVector.Y * (-1), pvNoteVector.X, 0.0);
                        else if (pvOrdinateDimensionLabelPosition == OrdinateDimensionLabelPosition.MIDDLE)
                            pvNoteLabelNormalVector = new Vector(0.0, 0.0, 0.0);

                        pvNoteLabelAngle = pvNoteLabelAngle * (-1);
                    }
                    else
                    if (Compare.LE(angle2, 45.0) == true)
                    {
                        if (pvOrdinateDimensionLabelPosition == OrdinateDimensionLabelPosition.TOP)
                            pvNoteLabelNormalVector = new Vector(pvNoteVector.Y, pvNoteVector.X * (-1), 0.0);
                        else if (pvOrdinateDimensionLabelPosition == OrdinateDimensionLabelPosition.BOTTOM)
                            pvNoteLabelNormalVector = new Vector(pvNoteVector.Y * (-1), pvNoteVector.X, 0.0);
                        else if (pvOrdinateDimensionLabelPosition == OrdinateDimensionLabelPosition.MIDDLE)
                            pvNoteLabelNormalVector = new Vector(0.0, 0.0, 0.0);
                    }
                    return;
                }
                // In 135–180 degrees the sign rule is the same as in 0–45, with the clockwise
                // rotation used for TOP.
                if (Compare.GE(angle1, 135.0) == true && Compare.LT(angle1, 180.0) == true)
                {
                    if (Compare.GE(angle2, 90.0) == true)
                    {
                        pvNoteLabelAngle = pvNoteLabelAngle * (-1);
                    }
                    if (pvOrdinateDimensionLabelPosition == OrdinateDimensionLabelPosition.TOP)
                        pvNoteLabelNormalVector = new Vector(pvNoteVector.Y, pvNoteVector.X * (-1), 0.0);
                    else if (pvOrdinateDimensionLabelPosition == OrdinateDimensionLabelPosition.BOTTOM)
                        pvNoteLabelNormalVector = new Vector(pvNoteVector.Y * (-1), pvNoteVector.X, 0.0);
                    else if (pvOrdinateDimensionLabelPosition == OrdinateDimensionLabelPosition.MIDDLE)
                        pvNoteLabelNormalVector = new Vector(0.0, 0.0, 0.0);

                }
            } // end of is valid
        }
        /// <summary>
        /// Count vectors for ordinate dimension text from the UCS axes
        /// </summary>
        public void CountLabelVectors0()
        {
            // Makes the same classification as CountLabelVectors, but measures the UCS axes
            // instead of the note vector, so the label direction and side come from the UCS axes
            // themselves. Only the 0-degree case reads pvNoteVector and pvNoteNormalVector.
            if (IsValid () == true)
            {
                Vector ucsAxisX = pvUcsAxisX.GetNormal ();
                Vector ucsAxisY = pvUcsAxisY.GetNormal ();
                Vector testAxisX = new Vector (1.0, 0.0, 0.0); // valid as GLOBAL KOORINATE SYSTEM X axis
                Vector testAxisY = new Vector (0.0, 1.0, 0.0); // valid in GLOBAL KOORINATE SYSTEM  Y axis

                //--------------------------------------------------
                double angle1 = GetAngleBetween2Vectors(testAxisX, ucsAxisX);//angle between axis X and ucs axis X
                double angle2 = GetAngleBetween2Vectors(testAxisY, ucsAxisY);//angle between axis Y and ucs axis Y

                // Unlike CountLabelVectors, no branch here negates this angle.
                this.pvNoteLabelAngle = angle1; //text angle counter in GLOBAL
                pvNoteLabelNormalVector = new Vector (0.0, 0.0, 0.0);

                if (Compare.EQ (angle1, 0.0) == true)
                {
                    if (pvOrdinateDimensionLabelPosition == OrdinateDimensionLabelPosition.TOP)
                    {
                        pvNoteLabelNormalVector = new Vector (pvNoteNormalVector);
                    }
                    else if (pvOrdinateDimensionLabelPosition == OrdinateDimensionLabelPosition.BOTTOM)
                    {
                        pvNoteLabelNormalVector = new Vector (pvNoteNormalVector) * (-1);
                    }
                    else if (pvOrdinateDimensionLabelPosition == OrdinateDimensionLabelPosition.MIDDLE)
                    {
                        pvNoteLabelNormalVector = new Vector (0.0, 0.0, 0.0);
                    }
                    pvNoteLabelVector = new Vector (this.pvNoteVector); return;
                }

                if (Compare.EQ (angle1, 90.0) == true)
                {
                    if (Compare.EQ (angle2, 180.0) == true || Compare.EQ (angle2, 0.0) == true)
                    {
                        if (pvOrdinateDimensionLabelPosition == OrdinateDimensionLabelPosition.TOP)
                            pvNoteLabelNormalVector = new Vector (testAxisX) * (-1);
                        else if (pvOrdinateDimensionLabelPosition == OrdinateDimensionLabelPosition.BOTTOM)
                            pvNoteLabelNormalVector = new Vector (testAxisX);
                        else if (pvOrdinateDimensionLabelPosition == OrdinateDimensionLabelPosition.MIDDLE)
                            pvNoteLabelNormalVector = new Vector (0.0, 0.0, 0.0);

                        pvNoteLabelVector = new Vector (testAxisY); return;
                    }
                }
                if (Compare.EQ (angle1, 180.0) == true && Compare.EQ (angle2, 90.0) == true)
                {
                    if (pvOrdinateDimensionLabelPosition == OrdinateDimensionLabelPosition.TOP)
                        pvNoteLabelNormalVector = new Vector (testAxisY);
                    else if (pvOrdinateDimensionLabelPosition == OrdinateDimensionLabelPosition.BOTTOM)
                        pvNoteLabelNormalVector = new Vector (testAxisY) * (-1);
                    else if (pvOrdinateDimensionLabelPosition == OrdinateDimensionLabelPosition.MIDDLE)
                        pvNoteLabelNormalVector = new Vector (0.0, 0.0, 0.0);

                    pvNoteLabelVector = new Vector (testAxisX); return;
                }
                if (Compare.EQ (angle1, 90.0) == true && Compare.EQ (angle2, 0.0) == true)
                {
                    if (pvOrdinateDimensionLabelPosition == OrdinateDimensionLabelPosition.TOP)
                        pvNoteLabelNormalVector = new Vector (testAxisX) * (-1);
                    else if (pvOrdinateDimensionLabelPosition == OrdinateDimensionLabelPosition.BOTTOM)
                        pvNoteLabelNormalVector = new Vector (testAxisX);
                    else if (pvOrdinateDimensionLabelPosition == OrdinateDimensionLabelPosition.MIDDLE)
                        pvNoteLabelNormalVector =  new Vector (0.0, 0.0, 0.0);

                    pvNoteLabelVector = new Vector (testAxisY); return;
                }
                // For 0–45 degrees the text runs along UCS X and TOP moves it along UCS Y.
                if (Compare.GE (angle1, 0.0) == true && Compare.LT (angle1, 45.0) == true)
                {
                    if (pvOrdinateDimensionLabelPosition == OrdinateDimensionLabelPosition.TOP)
                        pvNoteLabelNormalVector = new Vector (ucsAxisY);
                    else if (pvOrdinateDimensionLabelPosition == OrdinateDimensionLabelPosition.BOTTOM)
                        pvNoteLabelNormalVector = new Vector (ucsAxisY) * (-1);
                    else if (pvOrdinateDimensionLabelPosition == OrdinateDimensionLabelPosition.MIDDLE)
                        pvNoteLabelNormalVector = new Vector (0.0, 0.0, 0.0);

                    pvNoteLabelVector = new Vector (ucsAxisX); return;
                }
                if (Compare.GE (angle1, 45.0) == true && Compare.LT (angle1, 90.0) == true)
                {
                    if (Compare.GE (angle2, 135.0) == true)
                    {
                        if (pvOrdinateDimensionLabelPosition == OrdinateDimensionLabelPosition.TOP)
                            pvNoteLabelNormalVector = new Vector (ucsAxisX);
                        else if (pvOrdinateDimensionLabelPosition == OrdinateDimensionLabelPosition.BOTTOM)
                            pvNoteLabelNormalVector = new Vector (ucsAxisX) * (-1);
                        else if (pvOrdinateDimensionLabelPosition == OrdinateDimensionLabelPosition.MIDDLE)
                            pvNoteLabelNormalVector = new Vector (0.0, 0.0, 0.0);
                    }
                    else
                    if (Compare.LE (angle2, 45.0) == true)
                    {
                        if (pvOrdinateDimensionLabelPosition == OrdinateDimensionLabelPosition.TOP)
                            pvNoteLabelNormalVector = new Vector (ucsAxisX) * (-1);
                        else if (pvOrdinateDimensionLabelPosition == OrdinateDimensionLabelPosition.BOTTOM)
                            pvNoteLabelNormalVector = new Vector (ucsAxisX);
                        else if (pvOrdinateDimensionLabelPosition == OrdinateDimensionLabelPosition.MIDDLE)
                            pvNoteLabelNormalVector = new Vector (0.0, 0.0, 0.0);
                    }
                    // In 45–90 degrees the text runs along −UCS Y whichever branch set the side.
                    pvNoteLabelVector = new Vector (ucsAxisY) * (-1); return;
                }
                if (Compare.GE (angle1, 90.0) == true && Compare.LT (angle1, 135.0) == true)
                {
                    if (Compare.GE (angle2, 135.0) == true)
                    {
                        if (pvOrdinateDimensionLabelPosition == OrdinateDimensionLabelPosition.TOP)
                            pvNoteLabelNormalVector = new Vector (ucsAxisX) * (-1);
                        else if (pvOrdinateDimensionLabelPosition == OrdinateDimensionLabelPosition.BOTTOM)
                            pvNoteLabelNormalVector = new Vector (ucsAxisX);
                        else if (pvOrdinateDimensionLabelPosition == OrdinateDimensionLabelPosition.MIDDLE)
                            pvNoteLabelNormalVector = new Vector (0.0, 0.0, 0.0);

                        pvNoteLabelVector = new Vector (ucsAxisY) * (-1);
                    }
                    else
                    if (Compare.LE (angle2, 45.0) == true)
                    {
                        if (pvOrdinateDimensionLabelPosition == OrdinateDimensionLabelPosition.TOP)
                            pvNoteLabelNormalVector = new Vector (ucsAxisX);
                        else if (pvOrdinateDimensionLabelPosition == OrdinateDimensionLabelPosition.BOTTOM)
                            pvNoteLabelNormalVector = new Vector (ucsAxisX) * (-1);
                        else if (pvOrdinateDimensionLabelPosition == OrdinateDimensionLabelPosition.MIDDLE)
                            pvNoteLabelNormalVector = new Vector (0.0, 0.0, 0.0);

                        pvNoteLabelVector = new Vector (ucsAxisY) * (-1);
                    }
                    return;
                }
                // For 135–180 degrees the text runs along UCS X with TOP toward UCS Y, as in the
                // 0–45 range.
                if (Compare.GE (angle1, 135.0) == true && Compare.LT (angle1, 180.0) == true)
                {
                    if (pvOrdinateDimensionLabelPosition == OrdinateDimensionLabelPosition.TOP)
                        pvNoteLabelNormalVector = new Vector (ucsAxisY);
                    else if (pvOrdinateDimensionLabelPosition == OrdinateDimensionLabelPosition.BOTTOM)
                        pvNoteLabelNormalVector = new Vector (ucsAxisY) * (-1);
                    else if (pvOrdinateDimensionLabelPosition == OrdinateDimensionLabelPosition.MIDDLE)
                        pvNoteLabelNormalVector = new Vector (0.0, 0.0, 0.0);

                    pvNoteLabelVector = new Vector (ucsAxisX);
                    return;
                }
            } // end of is valid
        }

        /// <summary>
        /// Count vectors for noteline persistent attributes
        /// </summary>
        public void CountNoteVectors ()
        {
            // Picks the note's local axes from the UCS axes by comparing the p1→p2 direction with
            // UCS X (angle_1) and UCS Y (angle_2), and decides which coordinate DimensionValue
            // reports. Example: UCS angle 0 and p1 (0, 0) to p2 (500, 100) give angle_1 ≈ 11.3 and
            // angle_2 ≈ 78.7. The result is note X = UCS X, note Y = +UCS Y and pvIsDimDirect
            // false, so DimensionValue reports p1's Y distance from the origin.
            if (IsValid () == true)
            {
                Point testIsDirect = this.NoteLineEndPoint;
                Vector testAxisX = pvUcsAxisX.GetNormal ();
                Vector testAxisY = pvUcsAxisY.GetNormal ();
                Vector testVec = pvNoteLineVector.GetNormal ();

                double angle_1 = GetAngleBetween2Vectors (testAxisX, testVec);
                double angle_2 = GetAngleBetween2Vectors (testAxisY, testVec);

                if (Compare.GE (angle_1, 0) == true &&
                    Compare.LT (angle_1, 45) == true)
                { //0-45
                    // For a leader running mostly along UCS X, note Y becomes −UCS Y when the
                    // leader heads away from +Y, so the note Y axis points toward the side where
                    // p2 lies.
                    if (Compare.GE (angle_2, 90) == true)
                    {
                        pvNoteVector = new Vector (testAxisX);
                        pvNoteNormalVector = new Vector (testAxisY) * (-1);
                    }
                    else
                        if (Compare.LE (angle_2, 90) == true)
                    {
                        pvNoteVector = new Vector (testAxisX);
                        pvNoteNormalVector = new Vector (testAxisY);
                    }
                    // A leader along UCS X reports the coordinate along UCS Y.
                    pvIsDimDirect = false;
                    return;
                }

                if (Compare.GE (angle_1, 45) == true &&
                    Compare.LT (angle_1, 90) == true)
                { //45-90
                    // For a leader mostly along UCS Y, note X follows the leader's up or down
                    // sense, and the value is measured along UCS X.
                    if (Compare.GE (angle_2, 135) == true)
                    {
                        pvNoteVector = new Vector (testAxisY) * (-1);
                        pvNoteNormalVector = new Vector (testAxisX);
                    }
                    else
                        if (Compare.LE (angle_2, 45) == true)
                    {
                        pvNoteVector = new Vector (testAxisY);
                        pvNoteNormalVector = new Vector (testAxisX);
                    }
                    pvIsDimDirect = true;
                    return;
                }

                if (Compare.GE (angle_1, 90) == true &&
                    Compare.LT (angle_1, 135) == true)
                { //90-135
                    // 90–135 degrees works like 45–90, except that note Y is −UCS X, because p2
                    // lies on the −X side of p1.
                    if (Compare.GE (angle_2, 135) == true)
                    {
                        pvNoteVector = new Vector (testAxisY) * (-1);
                        pvNoteNormalVector = new Vector (testAxisX) * (-1);
                    }
                    else
                        if (Compare.LE (angle_2, 45) == true)
                    {
                        pvNoteVector = new Vector (testAxisY);
                        pvNoteNormalVector = new Vector (testAxisX) * (-1);
                    }
                    pvIsDimDirect = true;
                    return;
                }

                // The upper bound here is inclusive, so a leader exactly along −UCS X lands in
                // this branch, with note X set to −UCS X.
                if (Compare.GE (angle_1, 135) == true &&
                    Compare.LE (angle_1, 180) == true)
                { //135-180
                    if (Compare.GE (angle_2, 90) == true)
                    {
                        pvNoteVector = new Vector (testAxisX) * (-1);
                        pvNoteNormalVector = new Vector (testAxisY) * (-1);
                    }
                    else if (Compare.LT (angle_2, 90) == true)
                    {
                        pvNoteVector = new Vector (testAxisX) * (-1);
                        pvNoteNormalVector = new Vector (testAxisY);
                    }
                    pvIsDimDirect = false;
                    return;
                }
            } // is Valid
        }
        /// <summary>
        /// Count vector between 2 vectors - as angle
        /// </summary>
        public static double GetAngleBetween2Vectors (Vector vector1, Vector vector2)
        {
            double angle = 0.0; //0.0 is valid if vectors are overlaped - in this case sign operator of cosinus is = 0
            // GetAngleBetween gives radians from 0 to π, converted here to 0–180 degrees.
            angle = vector1.GetAngleBetween (vector2) * Constants.RAD_TO_DEG;
            // The 360-minus branch runs only when the normalised cross product has a positive Y
            // component. For two non-parallel vectors in the drawing's XY plane the cross product
            // lies along Z, so the unsigned 0–180 degree angle is returned.
            if (Compare.GT (vector1.GetNormal ().Cross (vector2.GetNormal ()).GetNormal ().Y, 0.0) == true)
            {
                angle = 360.0 - angle; // +X -angle (clock) - 0 (zero) begin point on axis X
                                       // -X +angle (counter clock)
            }
            return angle;
        }
        /// <summary>
        /// Returns the 4 points of the note.
        /// </summary>
        public List<T3D.Point> GetLinePoints (View view)
        {
            // Points come back in drawing order (start, shift-down, shift-up, end), which
            // DrawLines joins pairwise; a null view gives an empty list.
            List<T3D.Point> pointlist = new List<T3D.Point> ();
            if (view != null)
            {
                // Forces a fresh computation of all four points before they are read.
                this.CountAllPoints (view);
                pointlist.Add (NoteLineStartPoint);
                pointlist.Add (NoteLineShiftDownPoint);
                pointlist.Add (NoteLineShiftUpPoint);
                pointlist.Add (NoteLineEndPoint);
            }
            return pointlist;
        }
        /// <summary>
        /// Draws a symbol.
        /// </summary>
        /// <param name="view">The drawing view</param>
        /// <param name="insPoint">The insertion point of the symbol.</param>
        /// <param name="symbolFile">The symbol file.</param>
        /// <param name="symbolIndex">The symbol index.</param>
        /// <param name="colour">The symbol colour.</param>
        public static void DrawSymbol (View view, Point insPoint, string symbolFile, int symbolIndex, double height, DrawingColors colour)
        {
            // A null or empty symbol file name draws nothing.
            if (symbolFile != null)
            {
                if (symbolFile.Length > 0)
                {
                    Point startPoint = new Point (insPoint);
                    ////shift point to the middle
                    startPoint.X -= (int)(height / 2.0);
                    // The half-height shift is truncated to a whole number; e.g. height 2.5 moves
                    // the point by 1 in X and Y, roughly centring the symbol on insPoint.
                    startPoint.Y -= (int)(height / 2.0);

                    Symbol symbol = new Symbol (view, startPoint, new SymbolInfo (symbolFile, symbolIndex));
                    symbol.InsertionPoint = startPoint;
                    symbol.Attributes.Frame.Type = TDRAW.FrameTypes.None;
                    symbol.Attributes.Height = height;
                    symbol.Attributes.Color = colour;
                    symbol.Attributes.PreferredPlacing = TDRAW.PreferredSymbolPlacingTypes.PointPlacingType ();
                    symbol.Insert ();
                }
            }
        }
        /// <summary>
        /// Draws a text item.
        /// </summary>
        /// <param name="view">The drawing view</param>
        /// <param name="insPoint">The insertion point of the text.</param>
        /// <param name="textStr">The text.</param>
        /// <param name="colour">The text colour.</param>
        public static void DrawText (View view, T3D.Point insPoint, string textStr,
                                                            double height, DrawingColors colour)
        {
            // Null or empty text draws nothing.
            if (textStr != null)
            {
                if (textStr.Length > 0)
                {
                    Point startPoint = new Point (insPoint);
                    ////shift point to the middle
                    startPoint.X -= (int)(height / 2.0);
                    // Same truncated half-height shift as DrawSymbol, e.g. height 3.5 moves the
                    // point by 1 in each direction.
                    startPoint.Y -= (int)(height / 2.0);

                    Text txt = new Text (view, startPoint, textStr);
                    txt.InsertionPoint = startPoint;
                    txt.Attributes.Frame.Type = TDRAW.FrameTypes.None;
                    txt.Attributes.Font.Height = height;
                    txt.Attributes.Font.Color = colour;
                    txt.Attributes.PreferredPlacing = TDRAW.PreferredSymbolPlacingTypes.PointPlacingType ();
                    txt.Insert ();
                }
            }
        }
        /// <summary>
        /// Draw an ordinate dimension note based on it's attributes
        /// </summary>
        public void DrawNote ()
        {
            // Order matters: CountNoteVectors sets the note axes that every point getter uses, and
            // CountLabelVectors sets the text angle before the text attributes are first cached.
            // Only after both are the points computed and the note drawn.
            CountNoteVectors ();
            CountLabelVectors ();
            // Lines and text are drawn only when IsValid holds after the recompute.
            if (this.CountAllPoints (this.View) == true)
            {
                DrawLines (this.View);
                this.DrawDimensionText (this.View);
            }
        }

        /// <summary>
        /// Draws the lines of the note based upon the positions of the 4 points.
        /// </summary>
        private void DrawLines (View view)
        {
            if (view != null)
            {
                // GetLinePoints recomputes the points once more, so the lines match the current
                // state.
                List<T3D.Point> list = this.GetLinePoints (view); //get noteline points from object
                if (list.Count == 4) //if is all counted - then draw lines
                {
                    TDRAW.StraightDimensionSet.StraightDimensionSetAttributes dimAttributes = this.DimensionAttributesAllParam;
                    TDRAW.Line.LineAttributes attr3 = new TDRAW.Line.LineAttributes (); // note line
                    // The lines take the colour of the dimension attribute set, so the leader
                    // matches the dimension style.
                    attr3.Line.Color = dimAttributes.Color;  // colour of structure - from dim section of attr file
                    attr3.Line.Type = LineTypes.SolidLine;
                    //start point - end point
                    if (Tekla.Structures.Geometry3d.Distance.PointToPoint (list[0], list[1]) > Constants.CS_EPSILON)
                    {
                        TDRAW.Line ll1 = new TDRAW.Line (view, list[0], list[1], attr3);
                        ll1.Insert ();
                    }

                    // Each segment is drawn only when it is longer than CS_EPSILON. For example,
                    // with MIDDLE placement and p2_dist 0 the shift-up and end points both equal
                    // p2, so no third line is drawn.
                    if (Tekla.Structures.Geometry3d.Distance.PointToPoint (list[1], list[2]) > Constants.CS_EPSILON)
                    {
                        TDRAW.Line ll2 = new TDRAW.Line (view, list[1], list[2], attr3);
                        ll2.Insert ();
                    }

                    // The last segment runs from the shift-up point to the end point, under the
                    // label.
                    if (Tekla.Structures.Geometry3d.Distance.PointToPoint (list[2], list[3]) > Constants.CS_EPSILON)
                    {
                        ////frame into note
                        TDRAW.Line ll3 = new TDRAW.Line (view, list[2], list[3], attr3);
                        ll3.Insert ();
                    }
                }
            }
        }


        /// <summary>
        /// Draws the dimension text next to the NoteLabelPoint point.
        /// </summary>
        /// <param name="view">The drawing view</param>
        public void DrawDimensionText (View view)
        {
            // The label is centred half its width along the note X axis from p2, which for TOP and
            // BOTTOM is the middle of the last segment, and moved half its height toward the side
            // chosen by CountLabelVectors. Example: p2 (400, 100), note X (1, 0, 0), width 60,
            // height 10 and TOP side (0, 1, 0) give (430, 105).
            Point labelPoint = pvNoteLabelPoint + (Point)(pvNoteLocalX.GetNormal () * (pvUserWidthLabel * 0.5));
            labelPoint += (Point)(pvNoteLabelNormalVector.GetNormal () * (pvUserHeightLabel * 0.5));
            //
            PointPlacing pplacing = new PointPlacing ();
            // Uses the cached text attributes, including the angle fixed when they were first
            // built, and the same formatted string that was measured for the label size.
            Tekla.Structures.Drawing.Text txt = new Tekla.Structures.Drawing.Text (view,
                               labelPoint,
                               this.DimensionValueString,
                               pplacing,
                               DimensionTextAttributes);
            txt.Insert ();
        }
    }
}
