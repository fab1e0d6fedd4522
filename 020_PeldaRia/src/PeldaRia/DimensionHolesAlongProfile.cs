/*
 * Builds a chain of distances along a drawing profile part and writes it into the view as text.
 * The selected drawing part is resolved to its model part, and the X extents of its axis and its
 * solid are read. Bolt positions and the crossings of boolean cut parts are collected as X
 * coordinates, merged, sorted and turned into consecutive distances. DoIt drives the whole chain
 * and is the only public method, so the property setters must be called first; DoIt does nothing
 * unless View, ProfilePart and TextPositionPoint are set. The extents stored by
 * GetReportingParameters are shared state that filtering, distance building and total formatting
 * read later, so that call must come before them. The total can also be written to a user-defined
 * property of the model part.
 */
using System;

namespace PeldaRia
{
	public class DimensionHolesAlongProfile
	{
		#region Fields
	    private Tekla.Structures.Drawing.View _view;
		private Tekla.Structures.Drawing.Part _part;
		private Tekla.Structures.Geometry3d.Point _textPositionPoint;
		private Tekla.Structures.Model.Model _model;

		/// <summary>
		/// Created anew by CreateDimension at the start of each DoIt; every distance-to-text call
		/// goes through it, so it must exist before any formatting helper runs.
		/// </summary>
		private Dimension _dimension;

		/// <summary>
		/// Tolerance used by GetEqualizedVectors in SEENABLE mode: a direction counts as aligned
		/// when it is within 20 degrees of parallel or antiparallel.
		/// </summary>
		private double _allowDeviationAngularInDegrees;
		private HoleOrientationTypes _holeOrientationTypes;
		private HoleUniqueDistanceTypes _holeUniqueDistanceTypes;
		private CombineEqualDimensionsTypes _combineEqualDimensionsTypes;
		private DimensionRelatedTypes _dimensionRelatedTypes;
		private TextFormatTypes _textFormatTypes;
		private TotalDimensionValueType _totalDimensionValueType;
		private double _fontSize;

		/// <summary>
		/// Axis start and end X, taken from the first center-line point and the point farthest from
		/// it; these are the references for ALL_POINTS and REFERENCE_POINTS.
		/// </summary>
		private double _minimumAsXCoordinatePoint;
		private double _maximumAsXCoordinatePoint;
		/// <summary>
		/// Solid X extents; they bound the PROFILE references and filter out cut-part coordinates
		/// that fall outside the part.
		/// </summary>
		private double _minimumSolidXCoordinatePoint;
		private double _maximumSolidXCoordinatePoint;
		/// <summary>
		/// _profileLength is the solid X extent and _beamLength the axis X extent;
		/// FormatAsDimension reports one of them when the total is a measured value.
		/// </summary>
		private double _profileLength;
		private double _beamLength;

		/// <summary>
		/// Angles in degrees from the X and Y axes to the part line, in the range 0 to 360, set by
		/// SetVectors and read by EnsureAlignmentToReportingPartLine.
		/// </summary>
		private double _xDirectionInAngle;
		private double _yDirectionInAngle;

		private YesNoEnum _writeLengthPropertyToUDA;
		private string _udaPropertyLengthName;
		private ValueTypes _udaPropertyLengthType;
		private string _dimensionSettingName;
		private Tekla.Structures.Drawing.StraightDimensionSet.StraightDimensionSetAttributes _dimensionSetAttributes;

		#endregion

		#region Properties

		/// <summary>
		/// Created on first access and reused, so all work-plane and selection calls in one
		/// instance share a single Model object.
		/// </summary>
		public Tekla.Structures.Model.Model Model
	    {
		    get
		    {
			    if (_model == null)
			    {
				    _model = new Tekla.Structures.Model.Model();
			    }
			    return _model;
		    }
	    }
        
		/// <summary>
		/// Name of the saved dimension setting, also given to the Dimension helper.
		/// DimensionSetAttributes is loaded from it once per instance, so changing the name after
		/// the first DoIt does not reload the attributes.
		/// </summary>
		public string DimensionSettingName
		{
			set { _dimensionSettingName = value; }
		}

		public Tekla.Structures.Drawing.View View
		{
			set { _view = value; }
		}

		public Tekla.Structures.Drawing.Part ProfilePart
		{
			set { _part = value; }
		}

		public Tekla.Structures.Geometry3d.Point TextPositionPoint
		{
			set { _textPositionPoint = value; }
		}
        
		private Dimension Dimension
		{
			get { return _dimension; }
		}


		/// <summary>
		/// 1 maps to ALL, which accepts every bolt and cut direction; any other value selects
		/// SEENABLE. Until this setter runs, the constructor's NONE makes GetEqualizedVectors
		/// reject every hole and cut.
		/// </summary>
		public int HoleOrientationType
		{
			set
			{
				switch (value)
				{
					default:
						_holeOrientationTypes = HoleOrientationTypes.SEENABLE;
						break;
					case 1:
						_holeOrientationTypes = HoleOrientationTypes.ALL;
						break;
				}
			}
		}

		/// <summary>
		/// 1 turns on de-duplication of collected X coordinates through IsExistingNumber; any other
		/// value keeps repeats, such as two bolts at the same X across the profile.
		/// </summary>
		public int HoleUniqueDistanceType
		{
			set
			{
				switch (value)
				{
					default:
						_holeUniqueDistanceTypes = HoleUniqueDistanceTypes.NO;
						break;
					case 1:
						_holeUniqueDistanceTypes = HoleUniqueDistanceTypes.YES;
						break;
				}
			}
		}
		
		/// <summary>
		/// 1 makes CreateStringOfCombinedDimensionText merge runs of equal texts into a count form;
		/// any other value lists each distance separately.
		/// </summary>
		public int CombineEqualDimensionsType
		{
			set
			{
				switch (value)
				{
					default:
						_combineEqualDimensionsTypes = CombineEqualDimensionsTypes.NO;
						break;
					case 1:
						_combineEqualDimensionsTypes = CombineEqualDimensionsTypes.YES;
						break;
				}
			}
		}


		/// <summary>
		/// 1 reports the measured axis or solid length as the total; any other value sums the
		/// individual distances.
		/// </summary>
		public int TotalDimensionConstructAs
		{
			set
			{
				switch (value)
				{
					default:
						_totalDimensionValueType = TotalDimensionValueType.SUM_OF_VALUES;
						break;
					case 1:
						_totalDimensionValueType = TotalDimensionValueType.MEASURED_VALUE;
						break;
				}
			}
		}

		/// <summary>
		/// 1 selects PROFILE, 2 selects REFERENCE_POINTS, and 0 or any unlisted value selects
		/// ALL_POINTS. This choice decides which extents GetDimensionsBetweenPoints and
		/// FormatAsDimension use as the start, the end and the total.
		/// </summary>
		public int DimensionRelatedType
		{
			set
			{
				switch (value)
				{
					default:
						_dimensionRelatedTypes = DimensionRelatedTypes.ALL_POINTS;
						break;
					case 1:
						_dimensionRelatedTypes = DimensionRelatedTypes.PROFILE;
						break;
					case 2:
						_dimensionRelatedTypes = DimensionRelatedTypes.REFERENCE_POINTS;
						break;
						
				}
			}
		}

		/// <summary>
		/// The mapping is inverted against the other flags: 0 enables writing the total to the user
		/// property, and every other value disables it.
		/// </summary>
		public int WriteLengthPropertyToUDA
		{
			set
			{
				switch (value)
				{
					default:
						_writeLengthPropertyToUDA = YesNoEnum.NO;
						break;
					case 0: // YES
						_writeLengthPropertyToUDA = YesNoEnum.YES;
						break;
				}
			}
		}

		public string UDAPropertyLengthPropertyName
		{
			set { _udaPropertyLengthName = value; }
		}

		/// <summary>
		/// Values 1 to 3 choose how WriteLengthToUDAProperty stores the total; any other value
		/// leaves the previous type in place.
		/// </summary>
		public int UDAPropertyLengthPropertyType
		{
			set
			{
				switch (value)
				{
					case 1:
						_udaPropertyLengthType = ValueTypes.DOUBLE;
						break;
					case 2:
						_udaPropertyLengthType = ValueTypes.INTEGER;
						break;
					case 3:
						_udaPropertyLengthType = ValueTypes.STRING;
						break;
				}
			}
		}

		/// <summary>
		/// Values 1 to 5 pick the text layout; other values leave the previous format, which is
		/// NONE after construction. FULL_* formats put spaces around '+' and 'x', *_NO formats drop
		/// the '= total' suffix, and SHORT_SHORT drops the spaces around '='.
		/// </summary>
		public int TextFormat
		{
			set
			{
				switch (value)
				{
					case 1:
						_textFormatTypes = TextFormatTypes.FULL_FULL;
						break;
					case 2:
						_textFormatTypes = TextFormatTypes.SHORT_FULL;
						break;
					case 3:
						_textFormatTypes = TextFormatTypes.SHORT_SHORT;
						break;
					case 4:
						_textFormatTypes = TextFormatTypes.FULL_NO;
						break;
					case 5:
						_textFormatTypes = TextFormatTypes.SHORT_NO;
						break;
						
				}
			}
		}
		/// <summary>
		/// Parsed with en-US rules, so '2.5' gives 2.5 and a comma is read as a group separator.
		/// Text that fails to parse sets 0.0, which ModifyWrappingTextDefinition treats as keeping
		/// the setting's own font height.
		/// </summary>
		public string FontSize
		{
			set
			{
				try
				{
					System.Globalization.CultureInfo temp = new System.Globalization.CultureInfo("en-US");
					double tempValue = System.Convert.ToDouble(value, temp);

					_fontSize = tempValue;
				}
				catch
				{
					_fontSize = 0.0;
				}
			}
		}

		/// <summary>
		/// Loaded once, on first read, from the named setting. If loading throws, attributes built
		/// without a loaded setting are used instead, so a text can still be inserted.
		/// </summary>
		private Tekla.Structures.Drawing.StraightDimensionSet.StraightDimensionSetAttributes
			DimensionSetAttributes
		{
			get
			{
				if (_dimensionSetAttributes == null)
				{
					Tekla.Structures.Drawing.ModelObject modelObject = null;
					try
					{
						new Tekla.Structures.Drawing.StraightDimension.StraightDimensionAttributes().LoadAttributes(_dimensionSettingName);
						_dimensionSetAttributes = new Tekla.Structures.Drawing.StraightDimensionSet.StraightDimensionSetAttributes(modelObject);
						_dimensionSetAttributes.LoadAttributes(_dimensionSettingName);
					}
					catch
					{
						_dimensionSetAttributes = new Tekla.Structures.Drawing.StraightDimensionSet.StraightDimensionSetAttributes(modelObject);
					}
				}
				return _dimensionSetAttributes;
			}
		}

		#endregion

		/// <summary>
		/// Only the angle tolerance and four mode enums get explicit starting values here. The
		/// combine mode, the related type and the property type keep their enum defaults until
		/// their setters run.
		/// </summary>
		public DimensionHolesAlongProfile()
		{
			_allowDeviationAngularInDegrees = 20.0;
			_holeOrientationTypes = HoleOrientationTypes.NONE;
			_textFormatTypes = TextFormatTypes.NONE;
			_holeUniqueDistanceTypes = HoleUniqueDistanceTypes.NONE;
			_totalDimensionValueType = TotalDimensionValueType.NONE;

			_minimumAsXCoordinatePoint = 0;
			_maximumAsXCoordinatePoint = 0;
			_minimumSolidXCoordinatePoint = 0;
			_maximumSolidXCoordinatePoint = 0;
			_profileLength = 0;
			_beamLength = 0;

			_xDirectionInAngle = 0.0;
			_yDirectionInAngle = 0.0;
		}

		/// <summary>
		/// Called once at the start of DoIt so that later formatting through the Dimension property
		/// uses this view and setting name.
		/// </summary>
		private void CreateDimension(Tekla.Structures.Drawing.View view, string dimensionName)
		{
			_dimension = new Dimension();
			_dimension.View = view;
			_dimension.DimensionName = dimensionName;
		}

		private string GetProfileLengthAsString(double dimensionValue)
		{
			string returnValue = Dimension.GetDistanceString(dimensionValue);
			return returnValue;
		}

		#region Algorithms to calculate the dimensions and to write it in the drawing

		// The basic algorithm to "DoIt" is the following:
		//
		// 1) Get the selected PROFILE Part in the drawing
		// 2) Get its center line
		// 3) Find its direction / vectors
		// 4) Find the unit normal vector from that direction
		// 5) Get the HOLES information
		// 6) Translate holes along profiles length
		// 7) Simplify the holes
		// 8) Get the distances of some reference points, if any 
		// 9) Combine the points ( distances ) inside one string  
		// 10) Insert inside the drawing
		//

		public void DoIt()
		{
			// Without the view, the part or the text point, nothing is read or changed, not even
			// the work plane.
			if (_view == null || _part == null || _textPositionPoint == null)
			{
				return;
			}

			// The view is selected and the Dimension helper built before any geometry is read,
			// because every distance string later comes from that helper.
			_view.Select();
			CreateDimension(_view, _dimensionSettingName);

			// View to test if there is a specific coordinate system in this drawing
			Tekla.Structures.Geometry3d.CoordinateSystem displayCoordinateSystem =
				_view.DisplayCoordinateSystem;


			// And this is to avoid any UCS changes trouble happened by zooms and pans etc ...
			Tekla.Structures.Model.WorkPlaneHandler workPlaneHandler = Model.GetWorkPlaneHandler();
	        
			Tekla.Structures.Model.TransformationPlane
				zeroCs = new Tekla.Structures.Model.TransformationPlane();
			// Setting a default plane and then reading it back yields the global plane, which is
			// restored at the end of DoIt.
			workPlaneHandler.SetCurrentTransformationPlane(zeroCs);
			Tekla.Structures.Model.TransformationPlane
				globalPlane = workPlaneHandler.GetCurrentTransformationPlane();
	        
			// In case of the model UCS is needed to be change to the DRAWING ucs
			Tekla.Structures.Model.TransformationPlane
				drawingPlane = new Tekla.Structures.Model.TransformationPlane(displayCoordinateSystem);
			// From here on, model coordinates are read relative to the view's display coordinate
			// system until globalPlane is put back.
			workPlaneHandler.SetCurrentTransformationPlane(drawingPlane);

			// The 'as' cast gives null when the model object is not a Part; every Get* helper then
			// skips its work and leaves its list empty.
			Tekla.Structures.Model.Part modelPart = GetModelPartFromDrawingPart(_part);

			// Get the axis and solid extents of the model part
			GetReportingParameters(modelPart);

			// Now Holes and Points are cumulated INTO THIS POINTS LIST
			var holeCoordinates = new System.Collections.Generic.List<double>();
			GetReportingHoles(modelPart, ref holeCoordinates);

			// HERE: this is collecting INFO using a LINE Segment Defined as connected Part Reference
			var referenceCoordinates = new System.Collections.Generic.List<double>();
			// Runs after GetReportingParameters because it drops cut coordinates that lie outside
			// the solid X extents stored there.
			GetReportingPartReferenceLines(modelPart, ref referenceCoordinates);

			// HERE: We are collecting all ! The points ...
			var points = new System.Collections.Generic.List<double>();
			// Hole and cut coordinates are merged without exact duplicates and sorted ascending
			// before any distance is formed.
			CumulateReportingPoints(holeCoordinates, referenceCoordinates, ref points);

			// The result is a unified reference LINE.
			Tekla.Structures.Geometry3d.LineSegment centerLineSegment =
				GetReportingPartCenterLineSegment(modelPart);

			// Combine the points into an array of distances inside of a string
			string dimensionText =
				CombinePointsAsDimensionText(centerLineSegment.Point1, centerLineSegment.Point2, points);

			// Insert a dimension
			InsertDimension(_view, centerLineSegment, _textPositionPoint, dimensionText, DimensionSetAttributes);

			// Write the sum of distances to UDA
			string
				totalText = string.Empty;
			// The total for the user property is built from the same points as the text and
			// follows the same TotalDimensionConstructAs choice.
			System.Collections.Generic.List<double>
				dimensions = GetDimensionsBetweenPoints(points);
			FormatAsDimension(dimensions, ref totalText);
			WriteLengthToUDAProperty(modelPart, totalText, _udaPropertyLengthType);

			// Puts back the plane read at the start, so the model is left in global coordinates
			// after a normal run.
			workPlaneHandler.SetCurrentTransformationPlane(globalPlane);
		}

		/// <summary>
		/// Uses exact equality through Contains, with no tolerance, and sorts ascending. For
		/// example, holes [700, 100, 100] and references [400] give [100, 400, 700]. If either
		/// input is null, the output list is left as it was.
		/// </summary>
		private void CumulateReportingPoints(System.Collections.Generic.List<double> holePointCoordinate,
			System.Collections.Generic.List<double> referencePointCoordinate,
			ref System.Collections.Generic.List<double> points)
		{
			if (holePointCoordinate == null || referencePointCoordinate == null)
			{
				return;
			}

			points.Clear();

			foreach (var coordinate in holePointCoordinate)
			{
				if (!points.Contains(coordinate))
				{
					points.Add(coordinate);
				}
			}
			foreach (var coordinate in referencePointCoordinate)
			{
				if (!points.Contains(coordinate))
				{
					points.Add(coordinate);
				}
			}
			points.Sort();
		}

		/// <summary>
		/// Builds text attributes from the dimension setting's font with word wrapping turned off;
		/// a nonzero FontSize overrides the height. A null setting gives default text attributes.
		/// </summary>
		private Tekla.Structures.Drawing.Text.TextAttributes ModifyWrappingTextDefinition(
			Tekla.Structures.Drawing.StraightDimensionSet.StraightDimensionSetAttributes dimensionSetAttributes)
		{
			var tAttributes = new Tekla.Structures.Drawing.Text.TextAttributes();
			if (dimensionSetAttributes != null) {
				Tekla.Structures.Drawing.FontAttributes font = dimensionSetAttributes.Text.Font;
				tAttributes.Font = font;
				tAttributes.UseWordWrapping = false;
				if (_fontSize != 0.0)
				{
					tAttributes.Font.Height = _fontSize;
				}
			}
			return tAttributes;
		}

		/// <summary>
		/// Inserts nothing unless all four inputs are non-null. The result is a Text object placed
		/// along the part line; Z of both line ends and of the text point is set to 0 first.
		/// </summary>
		private void InsertDimension(Tekla.Structures.Drawing.View view,
			Tekla.Structures.Geometry3d.LineSegment lineSegment, Tekla.Structures.Geometry3d.Point textPoint, string text,
			Tekla.Structures.Drawing.StraightDimensionSet.StraightDimensionSetAttributes
				dimensionSetAttributes)
		{
			if (lineSegment != null && view != null && textPoint != null && dimensionSetAttributes != null)
			{
				Tekla.Structures.Geometry3d.Point startPoint = lineSegment.Point1;
				Tekla.Structures.Geometry3d.Point endPoint = lineSegment.Point2;
				startPoint.Z = 0.0;
				endPoint.Z = 0.0;
				textPoint.Z = 0.0;
				Tekla.Structures.Drawing.AlongLinePlacing placing
					= new Tekla.Structures.Drawing.AlongLinePlacing(startPoint, endPoint);
				Tekla.Structures.Drawing.Text.TextAttributes tAttributes = ModifyWrappingTextDefinition(dimensionSetAttributes);
				tAttributes.PreferredPlacing =
					Tekla.Structures.Drawing.PreferredMarkPlacingTypes.
						AlongLineOrWithLeaderLineAndParentObjectAlongPartPlacingType();
				new Tekla.Structures.Drawing.Text(view, textPoint, text, placing, tAttributes).Insert();
			}
		}

		/// <summary>
		/// Turns sorted X coordinates into a chain: start reference to the first point, each gap,
		/// then the last point to the end reference. For example, with PROFILE, a solid from X 0 to
		/// 1000 and points [100, 400, 700], the chain is 100, 300, 300, 300, which sums to the
		/// solid length.
		/// </summary>
		private System.Collections.Generic.List<double> GetDimensionsBetweenPoints(
			System.Collections.Generic.List<double> points)
		{
			var dimensions = new System.Collections.Generic.List<double>();
			int num = points.Count;
			// With no points, the chain is a single length: the solid extent for PROFILE and the
			// axis extent for the other types.
			if (num == 0)
			{
				double totalLength = 0.0;
				DimensionRelatedTypes dimensionRelatedType = _dimensionRelatedTypes;
				if (dimensionRelatedType != DimensionRelatedTypes.REFERENCE_POINTS) {
					if (dimensionRelatedType != DimensionRelatedTypes.ALL_POINTS) {

						totalLength = _maximumSolidXCoordinatePoint - _minimumSolidXCoordinatePoint;
					} else {
						totalLength = _maximumAsXCoordinatePoint - _minimumAsXCoordinatePoint;
					}
				} else {
					totalLength = _maximumAsXCoordinatePoint - _minimumAsXCoordinatePoint;
				}
				dimensions.Add(totalLength);
				return dimensions;
			}

			// ALL_POINTS also dimensions the solid ends by appending them to the passed list
			// itself, while the references stay at the axis ends. For example, axis 0 to 6000,
			// solid -10 to 6010 and point [100] give -10, 110, 5910, -10.
			if (_dimensionRelatedTypes == DimensionRelatedTypes.ALL_POINTS) {
				points.Add(_minimumSolidXCoordinatePoint);
				points.Add(_maximumSolidXCoordinatePoint);
			}
			points.Sort();
			double startReference = 0.0;
			if (_dimensionRelatedTypes == DimensionRelatedTypes.PROFILE) {
				startReference = _minimumSolidXCoordinatePoint;
			} else {
				startReference = _minimumAsXCoordinatePoint;
			}
			double firstPoint = points[0];
			double lastPoint = points[points.Count - 1];
			double firstDistance = firstPoint - startReference;
			dimensions.Add(firstDistance);
			for (int i = 0; i < points.Count - 1; i++)
			{
				double distance = points[i + 1] - points[i];
				dimensions.Add(distance);
			}
			// A related type other than the three named ones keeps 0.0 as the end reference.
			double endReference = 0.0;
			if (_dimensionRelatedTypes == DimensionRelatedTypes.REFERENCE_POINTS
				|| _dimensionRelatedTypes == DimensionRelatedTypes.ALL_POINTS) {
				endReference = _maximumAsXCoordinatePoint;
			}
			if (_dimensionRelatedTypes == DimensionRelatedTypes.PROFILE) {
				endReference = _maximumSolidXCoordinatePoint;
			}
			dimensions.Add(endReference - lastPoint);
			return dimensions;
		}

		/// <summary>
		/// Measures the part line against unit X and Y in the current work plane; both angles are
		/// read right after by EnsureAlignmentToReportingPartLine.
		/// </summary>
		private void SetVectors(Tekla.Structures.Geometry3d.Vector
			vectorToTest)
		{
			var xAxis = new Tekla.Structures.Geometry3d.Vector(1.0, 0.0, 0.0);
			var yAxis = new Tekla.Structures.Geometry3d.Vector(0.0, 1.0,
				0.0);
			double xAngle = GetAngleBetweenVectors(xAxis, vectorToTest);
			double yAngle = GetAngleBetweenVectors(yAxis, vectorToTest);
			_xDirectionInAngle = xAngle;
			_yDirectionInAngle = yAngle;
		}

		/// <summary>
		/// Extends the 0 to 180 degree angle to 0 to 360 using the sign of Y in the normalized
		/// cross product. From X to (0,0,1) the cross is (0,-1,0) and the result stays 90; to
		/// (0,0,-1) the cross is (0,1,0), giving 360 - 90 = 270.
		/// </summary>
		private double GetAngleBetweenVectors(Tekla.Structures.Geometry3d.Vector
			vector0,
			Tekla.Structures.Geometry3d.Vector vector1)
		{
			double angle = 0.0;
			// convert from radians to degrees (* RAD_TO_DEG)
			double angleInDegrees = vector0.GetAngleBetween(vector1) * pelnovel.Constants.RAD_TO_DEG;
			if (pelnovel.Compare.GT(vector0.GetNormal().Cross(vector1.GetNormal()).GetNormal().Y, 0.0))
			{
				angle = 360.0 - angleInDegrees;
			}
			else
			{
				angle = angleInDegrees;
			}
			return angle;
		}

		/// <summary>
		/// Each part is passed through Dimension.GetDistanceValue before it is added, so the sum is
		/// of those returned values, not of the raw doubles.
		/// </summary>
		private double GetSumOfDimensions(System.Collections.Generic.List<double> dimensionParts)
		{
			double sum = 0.0;
			foreach (double newDim in dimensionParts)
			{
				sum += Dimension.GetDistanceValue(newDim);
			}
			return sum;
		}

		/// <summary>
		/// In YES mode the loop runs one step past the end with an empty text, which flushes the
		/// last group. Grouping compares formatted strings, so values that format alike merge. For
		/// example, [100, 300, 300, 300] with texts '100' and '300' yields '100' and '(3 x 300)'
		/// under FULL formats, or '(3x300)' otherwise.
		/// </summary>
		private System.Collections.Generic.List<string> CreateStringOfCombinedDimensionText(
			System.Collections.Generic.List<double>
				dimensions,
			CombineEqualDimensionsTypes combineType, TextFormatTypes textFormat)
		{
			var texts = new System.Collections.Generic.List<string>();
			if (combineType == CombineEqualDimensionsTypes.YES)
			{
				string previousText = string.Empty;
				int count = 0;
				for (int i = 0; i < dimensions.Count + 1; i++)
				{
					double value = 0.0;
					string text = string.Empty;
					if (i <= dimensions.Count - 1)
					{
						value = dimensions[i];
						text = Dimension.GetDistanceString(value);
					}
					// The first value only opens a group; nothing is emitted until the text
					// changes.
					if (i == 0)
					{
						previousText = text;
						count = 1;
						continue;
					}
					if (text.Equals(previousText))
					{
						count++;
					}
					else
					{
						if (count > 0)
						{
							string groupText = previousText;
							string combinedText = string.Empty;
							string countText = System.Convert.ToString(count);
							string separator = "";
							if (textFormat == TextFormatTypes.FULL_FULL || textFormat == TextFormatTypes.FULL_NO)
							{
								separator = " ";
							}
							if (count == 1)
							{
								combinedText = groupText;
								texts.Add(combinedText);
							}
							else
							{
								combinedText = "(" + countText + separator + "x" + separator + groupText + ")";
								texts.Add(combinedText);
							}
						}
						else
						{
							texts.Add(previousText);
						}
						count = 1;
						previousText = text;
					}
				}
			}
			// In NO mode each distance becomes its own text, in list order.
			if (combineType == CombineEqualDimensionsTypes.NO)
			{
				for (int i = 0; i < dimensions.Count; i++)
				{
					double value = dimensions[i];
					string text = Dimension.GetDistanceString(value);
					texts.Add(text);
				}
			}
			return texts;
		}

		/// <summary>
		/// Reverses the list in place when the line's X angle is 180 or more, when the X angle is
		/// strictly between 90 and 180 and the Y angle strictly between 0 and 180, or when the X
		/// angle is exactly 90 and the Y angle is 90 or more. For example, direction (-1, 1, 0)
		/// gives X 135 and Y 45, so the list is reversed; (1, 1, 0) gives X 45 and the list is
		/// kept.
		/// </summary>
		private void EnsureAlignmentToReportingPartLine(Tekla.Structures.Geometry3d.Point point0,
			Tekla.Structures.Geometry3d.Point point1, ref System.Collections.Generic.List<double> profile0Coordinates)
		{
			bool reverse = false;
			Tekla.Structures.Geometry3d.Vector direction = new Tekla.Structures.Geometry3d.Vector(point1 - point0);
			SetVectors(direction);
			if (pelnovel.Compare.GE(_xDirectionInAngle, 180))
			{
				reverse = true;
			}
			else if (pelnovel.Compare.GT(_xDirectionInAngle, 90)
			         && pelnovel.Compare.LT(_xDirectionInAngle, 180)
			         && (pelnovel.Compare.GT(_yDirectionInAngle, 0)
			             && pelnovel.Compare.LT(_yDirectionInAngle, 180)))
			{
				reverse = true;
			}
			else if (pelnovel.Compare.EQ(_xDirectionInAngle, 90))
			{
				if (pelnovel.Compare.GE(_yDirectionInAngle, 90))
				{
					reverse = true;
				}
			}
			if (reverse)
			{
				profile0Coordinates.Reverse();
			}
		}

		/// <summary>
		/// Joins the distance texts with '+' and appends '= total' unless the format is FULL_NO or
		/// SHORT_NO or there were no points. For example, with FULL_FULL, texts '100' and '(3 x
		/// 300)' and a total text of '1000' give '100 + (3 x 300) = 1000'.
		/// </summary>
		private string CombinePointsAsDimensionText(Tekla.Structures.Geometry3d.Point point0,
			Tekla.Structures.Geometry3d.Point point1,
			System.Collections.Generic.List<double> points)
		{
			// The total below uses this same list; reversing it changes the order of the texts but
			// not the sum.
			System.Collections.Generic.List<double> dimensions = GetDimensionsBetweenPoints(points);
			// Realign the dimensions if required (for fixed part shapes)
			// This is needed if the reference point list possess a different order as the part line!
			EnsureAlignmentToReportingPartLine(point0, point1, ref dimensions);
			System.Collections.Generic.List<string> texts = CreateStringOfCombinedDimensionText(dimensions,
				_combineEqualDimensionsTypes, _textFormatTypes);
			string
				dimensionText = "";
			string
				separator = "";
			if (_textFormatTypes == TextFormatTypes.FULL_FULL || _textFormatTypes == TextFormatTypes.FULL_NO)
			{
				separator = " ";
			}
			for (int i = 0; i < texts.Count; i++)
			{
				dimensionText = dimensionText + texts[i];
				if (i != texts.Count - 1)
				{
					dimensionText = dimensionText + separator + "+" + separator;
				}
			}
			string
				equalSeparator = " ";
			if (_textFormatTypes == TextFormatTypes.SHORT_SHORT)
			{
				equalSeparator = "";
			}
			if (_textFormatTypes != TextFormatTypes.FULL_NO && _textFormatTypes != TextFormatTypes.SHORT_NO &&
			    points.Count > 0)
			{
				string
					totalText = string.Empty;
				FormatAsDimension(dimensions, ref totalText);
				dimensionText = dimensionText + equalSeparator + "=" + equalSeparator + totalText;
			}
			return dimensionText;
		}


		/// <summary>
		/// Formats each distance separately through the Dimension helper and keeps the input order.
		/// </summary>
		private System.Collections.Generic.List<string> FormatAsDimension(System.Collections.Generic.List<double>
			dimensions)
		{
			var texts = new System.Collections.Generic.List<string>();
			foreach (double dimension in dimensions)
			{
				string text = Dimension.GetDistanceString(dimension);
				texts.Add(text);
			}
			return texts;
		}

		/// <summary>
		/// Gives plain number text by en-US rules, e.g. 1000.5 becomes '1000.5'.
		/// WriteLengthToUDAProperty later parses this form with the invariant culture.
		/// </summary>
		private string FormatAsDimension(double dimensionValue)
		{
			string returnValue = string.Empty;
			var temp = new System.Globalization.CultureInfo("en-US");

			try
			{
				returnValue = System.Convert.ToString(dimensionValue, temp);
			}
			catch
			{
			}
			return returnValue;
		}

		/// <summary>
		/// Reads the axis and solid X extents between SetPlane.Begin, given the part's coordinate
		/// system, and End. Every later stage compares its coordinates to these values; with a null
		/// part they keep their previous values.
		/// </summary>
		private void GetReportingParameters(Tekla.Structures.Model.Part part)
		{
			if (part != null)
			{
				var setPlane = new pelnovel.SetPlane(Model);
				Tekla.Structures.Model.ModelObject[]
					modelObjects = new Tekla.Structures.Model.ModelObject[]
					{
						part
					};
				setPlane.AddModelObjects(modelObjects);
				setPlane.Begin(part.GetCoordinateSystem());
				var
					reportingPartReferencePoint0 = new Tekla.Structures.Geometry3d.Point();
				var
					reportingPartReferencePoint1 = new Tekla.Structures.Geometry3d.Point();
				System.Collections.ArrayList centerLine = part.GetCenterLine(false);
				GetReportingPartReferencePoints(centerLine, ref reportingPartReferencePoint0, ref reportingPartReferencePoint1);
				// Get vectors that are only related to the model UCS
				_minimumAsXCoordinatePoint = reportingPartReferencePoint0.X;
				_maximumAsXCoordinatePoint = reportingPartReferencePoint1.X;
				// For example, axis points at X 0 and 6000 give a beam length of 6000, and a solid
				// from -10 to 6010 gives a profile length of 6020.
				_beamLength = reportingPartReferencePoint1.X - reportingPartReferencePoint0.X;
				// Get VOLUME geometry properties
				Tekla.Structures.Model.Solid solid = part.GetSolid();
				_minimumSolidXCoordinatePoint = solid.MinimumPoint.X;
				_maximumSolidXCoordinatePoint = solid.MaximumPoint.X;
				_profileLength = _maximumSolidXCoordinatePoint - _minimumSolidXCoordinatePoint;
				setPlane.End();
			}
		}

		/// <summary>
		/// Returns the axis end points as a line segment. With a null part, or a center line of
		/// fewer than two points, both ends stay at the origin. The points are registered with
		/// SetPlane through AddPoints before End.
		/// </summary>
		private Tekla.Structures.Geometry3d.LineSegment GetReportingPartCenterLineSegment(Tekla.Structures.Model.Part part)
		{
			var lineSegment = new Tekla.Structures.Geometry3d.LineSegment();
			var point0 = new Tekla.Structures.Geometry3d.Point();
			var point1 = new Tekla.Structures.Geometry3d.Point();
			if (part != null)
			{
				var setPlane = new pelnovel.SetPlane(Model);
				Tekla.Structures.Model.ModelObject[]
					modelObjects = new Tekla.Structures.Model.ModelObject[]
					{
						part
					};
				setPlane.AddModelObjects(modelObjects);
				setPlane.Begin(part.GetCoordinateSystem());
				System.Collections.ArrayList centerLine = part.GetCenterLine(false);
				GetReportingPartReferencePoints(centerLine, ref point0, ref point1);
				setPlane.AddPoints(new Tekla.Structures.Geometry3d.Point[]
				{
					point0,
					point1
				});
				setPlane.End();
			}
			lineSegment.Point1 = point0;
			lineSegment.Point2 = point1;
			return lineSegment;
		}

		/// <summary>
		/// The drawing part is selected before its model object is looked up by identifier.
		/// </summary>
		private Tekla.Structures.Model.Part GetModelPartFromDrawingPart(Tekla.Structures.Drawing.Part drawingPart)
		{
			Tekla.Structures.Model.Part modelPart = null;
			if (drawingPart != null)
			{
				drawingPart.Select();
				modelPart = Model.SelectModelObject(drawingPart.ModelIdentifier) as
					Tekla.Structures.Model.Part;
			}
			return modelPart;
		}

		/// <summary>
		/// Collects the X of each bolt position from bolt groups whose local Z passes
		/// GetEqualizedVectors against the direction between the two reference points. A group that
		/// fails adds nothing, because its position list stays empty.
		/// </summary>
		private void GetReportingHoles(Tekla.Structures.Model.Part part, ref System.Collections.Generic.List<double> coordinates)
		{
			if (part != null)
			{
				part.Select();
				var
					reportingPartReferencePoint0 = new Tekla.Structures.Geometry3d.Point(0.0, 0.0, 0.0);
				var
					reportingPartReferencePoint1 = new Tekla.Structures.Geometry3d.Point(0.0, 0.0, 1000.0);
				var setPlane = new pelnovel.SetPlane(Model);
				Tekla.Structures.Model.ModelObject[]
					modelObjects = new Tekla.Structures.Model.ModelObject[]
					{
						part
					};
				setPlane.AddModelObjects(modelObjects);
				setPlane.AddPoints(new Tekla.Structures.Geometry3d.Point[]
					{reportingPartReferencePoint0, reportingPartReferencePoint1});
				setPlane.Begin(part.GetCoordinateSystem());

				Tekla.Structures.Model.ModelObjectEnumerator
					bolts = part.GetBolts();
				// The enumerator does not select each object, so boltGroup.Select is called
				// explicitly before its data is read.
				bolts.SelectInstances = false;
				while (bolts.MoveNext())
				{
					if (bolts.Current is Tekla.Structures.Model.BoltGroup)
					{
						Tekla.Structures.Model.BoltGroup
							boltGroup = bolts.Current as Tekla.Structures.Model.BoltGroup;
						boltGroup.Select();
						System.Collections.ArrayList
							boltPositions = new System.Collections.ArrayList();
						var
							boltSetPlane = new pelnovel.SetPlane(Model);
						boltSetPlane.AddModelObjects(new Tekla.Structures.Model.ModelObject[]
							{boltGroup});
						boltSetPlane.AddPoints(new Tekla.Structures.Geometry3d.Point[]
							{reportingPartReferencePoint0, reportingPartReferencePoint1});
						// Get coordinates
						Tekla.Structures.Geometry3d.CoordinateSystem
							boltCoordinateSystem = boltGroup.GetCoordinateSystem();
						// Get vectors that are only related to the model UCS
						boltSetPlane.Begin(boltCoordinateSystem);
						var
							partDirection = new Tekla.Structures.Geometry3d.Vector(reportingPartReferencePoint1 -
								reportingPartReferencePoint0);
						var
							boltDirection = new Tekla.Structures.Geometry3d.Vector(0.0, 0.0, 1.0);
						partDirection.GetNormal();
						boltDirection.GetNormal();
						// End is called on both branches, so each Begin on boltSetPlane is paired
						// with an End.
						if (GetEqualizedVectors(partDirection, boltDirection))
						{
							boltPositions = boltGroup.BoltPositions;
							boltSetPlane.AddArrayList(boltPositions);
							boltSetPlane.End();
						}
						else
						{
							boltSetPlane.End();
						}

						foreach (object newObject in boltPositions)
						{
							var
								position = newObject as Tekla.Structures.Geometry3d.Point;
							if (position != null)
							{
								// Only X is kept, so bolts at the same X but a different Y or Z
								// repeat the value unless unique distances are turned on.
								double x = position.X;
								// Check for distinction / duplicates
								if (_holeUniqueDistanceTypes == HoleUniqueDistanceTypes.YES)
								{
									if (!IsExistingNumber(coordinates, x))
									{
										coordinates.Add(x);
									}
								}
								else
								{
									coordinates.Add(x);
								}
							}
						}
					}
				}
				
				// Reset current UCS
				setPlane.End();
			}
		}

		/// <summary>
		/// Null vectors always fail. ALL accepts any pair. SEENABLE accepts an angle under 20
		/// degrees from parallel or antiparallel; for example, 170 degrees passes because 180 - 170
		/// = 10. Any other orientation mode rejects every pair.
		/// </summary>
		private bool GetEqualizedVectors(Tekla.Structures.Geometry3d.Vector
			vector0,
			Tekla.Structures.Geometry3d.Vector
				vector1)
		{
			bool returnValue = false;
			bool
				isVector0Set = vector0 != null;
			bool
				isVector1Set = vector1 != null;
			if (isVector0Set && isVector1Set)
			{
				if (_holeOrientationTypes == HoleOrientationTypes.ALL)
				{
					returnValue = true;
				}
				else if (_holeOrientationTypes != HoleOrientationTypes.SEENABLE)
				{
					returnValue = false;
				}
				else
				{
					double
						angleValue = vector0.GetNormal().GetAngleBetween(vector1.GetNormal());
					angleValue *= pelnovel.Constants.RAD_TO_DEG;
					if (System.Math.Abs(angleValue) < _allowDeviationAngularInDegrees)
					{
						returnValue = true;
					}
					else if (System.Math.Abs(180.0 - angleValue) < _allowDeviationAngularInDegrees)
					{
						returnValue = true;
					}
					else
					{
						returnValue = false;
					}
				}
			}
			else
			{
				returnValue = false;
			}
			return returnValue;
		}


		/// <summary>
		/// Compares through pelnovel.Compare.EQ instead of the equality operator, and scans the
		/// whole list even after a match.
		/// </summary>
		private bool IsExistingNumber(System.Collections.Generic.List<double> numbers, double number)
		{
			bool exists = false;
			foreach (double value in numbers)
			{
				if (pelnovel.Compare.EQ(value, number))
				{
					exists = true;
				}
			}
			return exists;
		}

		/// <summary>
		/// Goes through the boolean cuts under the part and reads each operative part's center
		/// line. Segments whose direction passes GetEqualizedVectors are kept, turned into X
		/// coordinates, and those outside the solid X extents are dropped.
		/// </summary>
		private void GetReportingPartReferenceLines(Tekla.Structures.Model.Part part,
			ref System.Collections.Generic.List<double> coordinates)
		{
			if (part != null)
			{
				part.Select();
				var
					reportingPartReferencePoint0 = new Tekla.Structures.Geometry3d.Point(0.0, 0.0, 0.0);
				var
					reportingPartReferencePoint1 = new Tekla.Structures.Geometry3d.Point(0.0, 0.0, 1000.0);
				var setPlane = new pelnovel.SetPlane(Model);
				Tekla.Structures.Model.ModelObject[]
					modelObjects = new Tekla.Structures.Model.ModelObject[]
					{
						part
					};
				setPlane.AddModelObjects(modelObjects);
				setPlane.AddPoints(new Tekla.Structures.Geometry3d.Point[]
					{reportingPartReferencePoint0, reportingPartReferencePoint1});
				setPlane.Begin(part.GetCoordinateSystem());

				System.Collections.Generic.List<Tekla.Structures.Geometry3d.LineSegment>
					lineSegments = new System.Collections.Generic.List<Tekla.Structures.Geometry3d.LineSegment>();
				Tekla.Structures.Model.ModelObjectEnumerator
					children = part.GetChildren();
				children.SelectInstances = false;
				while (children.MoveNext())
				{
					// Only BOOLEAN_CUT children with an operative part are used; other children
					// are skipped.
					if (children.Current is Tekla.Structures.Model.BooleanPart)
					{
						Tekla.Structures.Model.BooleanPart
							booleanPart = children.Current as Tekla.Structures.Model.BooleanPart;
						if (booleanPart.Type == Tekla.Structures.Model.BooleanPart.BooleanTypeEnum.BOOLEAN_CUT)
						{
							// Select to FORCE Operative Object to UCS
							booleanPart.Select();
							Tekla.Structures.Model.Part
								operativePart = booleanPart.OperativePart;
							if (operativePart != null)
							{
								// Get local system
								Tekla.Structures.Geometry3d.Point
									startPoint = null;
								Tekla.Structures.Geometry3d.Point
									endPoint = null;
								Tekla.Structures.Geometry3d.CoordinateSystem
									operativeCoordinateSystem = operativePart.GetCoordinateSystem();
								var operativeSetPlane = new pelnovel.SetPlane(Model);
								operativeSetPlane.AddModelObjects(new Tekla.Structures.Model.ModelObject[]
								{
									operativePart
								});
								operativeSetPlane.AddPoints(new Tekla.Structures.Geometry3d.Point[]
									{reportingPartReferencePoint0, reportingPartReferencePoint1});
								operativeSetPlane.Begin(operativeCoordinateSystem);
								System.Collections.ArrayList centerLine
									= operativePart.GetCenterLine(false);
								// startPoint and endPoint are set only when the operative center
								// line holds at least two points; the direction below needs both
								// of them.
								GetReportingPartReferencePoints(centerLine, ref startPoint, ref endPoint);
								var
									partDirection = new Tekla.Structures.Geometry3d.Vector(
										reportingPartReferencePoint1 - reportingPartReferencePoint0);
								var
									operativeDirection = new Tekla.Structures.Geometry3d.Vector(endPoint - startPoint);
								partDirection.GetNormal();
								operativeDirection.GetNormal();
								if (GetEqualizedVectors(partDirection, operativeDirection))
								{
									operativeSetPlane.AddPoints(new Tekla.Structures.Geometry3d.Point[]
									{
										startPoint
									});
									operativeSetPlane.AddPoints(new Tekla.Structures.Geometry3d.Point[]
									{
										endPoint
									});
									operativeSetPlane.End();
									var
										lineSegment = new Tekla.Structures.Geometry3d.LineSegment(startPoint, endPoint);
									lineSegments.Add(lineSegment);
								}
								else
								{
									operativeSetPlane.End();
								}
							}
						}
					}
				}
				// Filtering runs after collection and uses the solid extents from
				// GetReportingParameters, so that method must have run first.
				GetReportingPartCenterLines(part, lineSegments, ref coordinates);
				// Filter
				GetFilteredReferenceCoordinates(ref coordinates, _minimumSolidXCoordinatePoint, _maximumSolidXCoordinatePoint);
				// Reset UCS
				setPlane.End();
			}
		}

		/// <summary>
		/// Walks backwards so that RemoveAt never shifts an entry not yet visited; both bounds are
		/// inclusive. For example, with range 0 to 6000, [-20, 300, 6000, 6010] becomes [300,
		/// 6000].
		/// </summary>
		private void GetFilteredReferenceCoordinates(ref System.Collections.Generic.List<double> profile0Coordinates,
			double
				minimum,
			double maximum)
		{
			int index = profile0Coordinates.Count - 1;
			while (index >= 0)
			{
				double value = profile0Coordinates[index];
				if (value < minimum || value > maximum)
				{
					profile0Coordinates.RemoveAt(index);
				}
				index--;
			}
		}

		/// <summary>
		/// Intersects each segment with a plane through the origin spanned by X and X cross the
		/// segment direction, and keeps the crossing's X. For example, a segment from (500, -100,
		/// 0) to (500, 100, 0) gives the plane y = 0 and the crossing (500, 0, 0), so 500 is kept.
		/// A null intersection adds nothing.
		/// </summary>
		private void GetReportingPartCenterLines(Tekla.Structures.Model.Part part,
			System.Collections.Generic.List<Tekla.Structures.Geometry3d.LineSegment> lineSegments,
			ref System.Collections.Generic.List<double> coordinates)
		{
			if (part != null)
			{
				foreach (var lineSegment in lineSegments)
				{
					var direction = new Tekla.Structures.Geometry3d.Vector(lineSegment.Point2 - lineSegment.Point1);
					Tekla.Structures.Geometry3d.GeometricPlane
						plane = GetPlaneWithVectors(new Tekla.Structures.Geometry3d.Point(0.0, 0.0, 0.0),
							new Tekla.Structures.Geometry3d.Vector(1.0, 0.0, 0.0), direction);
					Tekla.Structures.Geometry3d.Point intersection =
						Tekla.Structures.Geometry3d.Intersection.LineSegmentToPlane(lineSegment, plane);
					if (intersection != null)
					{
						double
							distanceAlongX = intersection.X;
						// Check for distinction / duplicates
						if (_holeUniqueDistanceTypes == HoleUniqueDistanceTypes.YES)
						{
							if (!IsExistingNumber(coordinates, distanceAlongX))
							{
								coordinates.Add(distanceAlongX);
							}
						}
						else
						{
							coordinates.Add(distanceAlongX);
						}
					}
				}
			}
		}


		/// <summary>
		/// The plane contains vector0 and the normalized direction perpendicular to both inputs, so
		/// a line along vector1 crosses it when vector1 is not parallel to vector0.
		/// </summary>
		private Tekla.Structures.Geometry3d.GeometricPlane GetPlaneWithVectors(Tekla.Structures.Geometry3d.Point
			pointOnPlane,
			Tekla.Structures.Geometry3d.Vector vector0, Tekla.Structures.Geometry3d.Vector vector1)
		{
			Tekla.Structures.Geometry3d.Vector
				vector2 = vector0.Cross(vector1);
			{
				vector2.Normalize();
			}
			var returnValue = new Tekla.Structures.Geometry3d.GeometricPlane(pointOnPlane,
				vector0, vector2);
			return returnValue;
		}


		/// <summary>
		/// Ignores entries that are not Points, takes the first point as point0, and takes the
		/// point farthest from it as point1. For example, points at X 0, 3000 and 6000 yield the
		/// first and the last. With fewer than two points both refs are left unchanged.
		/// </summary>
		private void GetReportingPartReferencePoints(System.Collections.ArrayList partCenterLinesDetails,
			ref Tekla.Structures.Geometry3d.Point point0,
			ref Tekla.Structures.Geometry3d.Point point1)
		{
			var partReferencesPoints = new System.Collections.Generic.List<Tekla.Structures.Geometry3d.Point>();
			foreach (object obj in partCenterLinesDetails)
			{
				var newPoint = obj as Tekla.Structures.Geometry3d.Point;
				if (newPoint != null)
				{
					partReferencesPoints.Add(newPoint);
				}
			}
			if (partReferencesPoints.Count >= 2)
			{
				// Minimum Point
				point0 = partReferencesPoints[0];
				// Get maximum Point furthest to the minimum
				double distance = double.MinValue;
				for (int i = 1; i < partReferencesPoints.Count; i++)
				{
					Tekla.Structures.Geometry3d.Point newPoint = partReferencesPoints[i];
					double testOfDistance = Tekla.Structures.Geometry3d.Distance.PointToPoint(point0, newPoint);
					if (testOfDistance > distance)
					{
						distance = testOfDistance;
						point1 = newPoint;
					}
				}
			}
		}

		/// <summary>
		/// MEASURED_VALUE uses the profile length for PROFILE and the beam length for the other two
		/// types, formatted by the Dimension helper. SUM_OF_VALUES gives the summed parts as a
		/// plain en-US number. With NONE, the constructor value, the text is left as passed.
		/// </summary>
		private void FormatAsDimension(System.Collections.Generic.List<double> dimensions,
			ref string text)
		{
			double
				value = 0.0;

			DimensionRelatedTypes dimensionRelatedType = _dimensionRelatedTypes;
			if (dimensionRelatedType != DimensionRelatedTypes.REFERENCE_POINTS) {
				if (dimensionRelatedType != DimensionRelatedTypes.ALL_POINTS) {
					if (dimensionRelatedType == DimensionRelatedTypes.PROFILE) {
						value = _profileLength;
					}
				} else {
					value = _beamLength;
				}
			} else {
				value = _beamLength;
			}
			if (_totalDimensionValueType == TotalDimensionValueType.MEASURED_VALUE) {
				text = Dimension.GetDistanceString(value);
				return;
			}
			if (_totalDimensionValueType == TotalDimensionValueType.SUM_OF_VALUES)
			{
				double
					sum = GetSumOfDimensions(dimensions);
				text = FormatAsDimension(sum);
			}
		}

		#region Properties and UDA handling

		/// <summary>
		/// Writes only when a property name is set and writing is enabled (setter value 0). STRING
		/// stores the text as it is; INTEGER and DOUBLE parse it with the invariant culture and
		/// skip the write if parsing or the set call throws.
		/// </summary>
		private bool WriteLengthToUDAProperty(Tekla.Structures.Model.Part part, string property, ValueTypes
			valueType)
		{
			bool returnValue = false;
			if (part != null)
			{
				YesNoEnum writeLength = _writeLengthPropertyToUDA;
				if ((!string.IsNullOrEmpty(_udaPropertyLengthName)) &&
				    (writeLength == YesNoEnum.YES))
				{
					if (valueType == ValueTypes.STRING)
					{
						part.SetUserProperty(_udaPropertyLengthName, property);
					}
					else if (valueType == ValueTypes.INTEGER)
					{
						int
							integerValue = 0;
						try
						{
							// The text is read as the double branch reads it, so a fraction such as
							// "600.5" is rounded; text that is no number writes no property.
							integerValue = (int)System.Math.Round(System.Convert.ToDouble(property, System.Globalization.CultureInfo.InvariantCulture));
							part.SetUserProperty(_udaPropertyLengthName, integerValue);
						}
						catch
						{
						}
					}
					else if (valueType == ValueTypes.DOUBLE)
					{
						double
							doubleValue = 0;
						try
						{
							doubleValue = System.Convert.ToDouble(property, System.Globalization.CultureInfo.InvariantCulture);
							part.SetUserProperty(_udaPropertyLengthName, doubleValue);
						}
						catch
						{
						}
					}
				}
			}
			return returnValue;
		}

		/// <summary>
		/// Looks the name up in the integer, double and string property tables, in that order, and
		/// reads the value into the matching ref argument. An integer property whose name contains
		/// DATE, in any letter case, is reported as DATETIME, but its value still goes to
		/// integerValue. An unknown name returns the enum default.
		/// </summary>
		private ValueTypes GetUserValueType(Tekla.Structures.Model.Part part, string
			propertyValueTypeName,
			ref int integerValue, ref double doubleValue, ref string stringValue, ref DateTime
				dateTimeValue)
		{
			var valueType = default(ValueTypes);
			if (part != null)
			{
				part.Select();
				var
					hashtableForIntegers = new System.Collections.Hashtable();
				var
					hashtableForDoubles = new System.Collections.Hashtable();
				var
					hashtableForStrings = new System.Collections.Hashtable();
				part.GetIntegerUserProperties(ref hashtableForIntegers);
				part.GetDoubleUserProperties(ref hashtableForDoubles);
				part.GetStringUserProperties(ref hashtableForStrings);
				if (hashtableForIntegers.ContainsKey(propertyValueTypeName))
				{
					part.GetUserProperty(propertyValueTypeName, ref integerValue);
					valueType = ValueTypes.INTEGER;
					if (propertyValueTypeName.ToUpper().Contains("DATE"))
					{
						valueType = ValueTypes.DATETIME;
					}
				}
				else if (hashtableForDoubles.ContainsKey(propertyValueTypeName))
				{
					part.GetUserProperty(propertyValueTypeName, ref doubleValue);
					valueType = ValueTypes.DOUBLE;
				}
				else if (hashtableForStrings.ContainsKey(propertyValueTypeName))
				{
					part.GetUserProperty(propertyValueTypeName, ref stringValue);
					valueType = ValueTypes.STRING;
				}
			}
			return valueType;
		}

		#endregion
		#endregion
	}
}
