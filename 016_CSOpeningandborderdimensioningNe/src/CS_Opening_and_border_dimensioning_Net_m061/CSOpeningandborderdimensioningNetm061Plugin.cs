/*
 * Picks one part in the active drawing and hands outline, opening, hole and slot polygons built
 * from its model part to OpeningDimensioner and BorderDimensioner, as the dialog settings choose.
 * DefineInput asks the user to pick a drawing part, stores it as a single input definition and
 * passes the list to the dialog. Run, once ObtainPermission grants it, resolves the first input to
 * its view, drawing part and model part and calls DoActions. DoActions switches the model work
 * plane to the view's display coordinate system, builds the polygons, calls the dimensioners, and
 * then restores the saved work plane. The selectedObjects field carries the picked input from
 * DefineInput into Run.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;

using pelnovel;

using Tekla.Structures;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Plugins;

using Tekla.Structures.Catalogs;

using Tekla.Structures.Datatype;

using Operation = Tekla.Structures.Model.Operations.Operation;
using Model = Tekla.Structures.Model.Model;

namespace CS_Opening_and_border_dimensioning_Net_m061
{
	/// <summary>
	/// The form is named by its full type name as a string, so renaming the form class means
	/// changing this attribute too.
	/// </summary>
	[Plugin("CS_Opening_and_border_dimensioning_Net_m061")]
	[PluginUserInterface("CS_Opening_and_border_dimensioning_Net_m061.CSOpeningandborderdimensioningNetm061Form")]
	public class CSOpeningandborderdimensioningNetm061Plugin : DrawingPluginBase
	{
		// --------------------------
		// INPUT VARIABLES (FROM FORM)
		// --------------------------
		private DimensionSettings dialog;
		// --------------------------

		// --------------------------
		// VARIABLES
		// --------------------------
		private List<InputDefinition> selectedObjects;

		/// <summary>
		/// Used to fetch the model part, to reach the work plane handler, and passed by ref to both
		/// dimensioners.
		/// </summary>
		private Model modelObj;

		#region permanent variables
		/// <summary>
		/// Set while picking in DefineInput; DoActions works with its own view parameter of the
		/// same name.
		/// </summary>
		private Tekla.Structures.Drawing.ViewBase v;
		private Tekla.Structures.Drawing.DrawingHandler DrawingHandlerObject;
		#endregion permanent variables

		#region Definition of Occurense of Input Parts
		public CSOpeningandborderdimensioningNetm061Plugin(StructuresData data)
		{
			dialog = new DimensionSettings(this, data);
			modelObj = new Model();

		}
		/// <summary>
		/// Returns null without a drawing connection, in which case the dialog is not updated. It
		/// returns an empty list when no drawing is open or no part was picked, and otherwise a
		/// list holding one input definition.
		/// </summary>
		public override List<InputDefinition> DefineInput()
		{
			// Reset here so that an earlier pick is not reused.
			selectedObjects = null;
			DrawingHandlerObject = new Tekla.Structures.Drawing.DrawingHandler();
			if(!DrawingHandlerObject.GetConnectionStatus())
			{
				return selectedObjects;
			}
			Tekla.Structures.Drawing.Drawing drawing = DrawingHandlerObject.GetActiveDrawing();
			pelnovel.CSLocalization l = new CSLocalization(ResourceStrings.GetString(9583));
			if (drawing == null)
			{
				Operation.DisplayPrompt(l.GetText("THERE_SHOULD_BE_OPENED_DRAWING"));
			}
			else
			{
				selectedObjects = new List<InputDefinition>();
				// The sheet's view is only a default; the pick below overwrites it.
				v = drawing.GetSheet().GetView();
				Tekla.Structures.Drawing.UI.Picker picker = DrawingHandlerObject.GetPicker();
				try
				{
					Tekla.Structures.Drawing.DrawingObject DrawingObject = null;
					// Any exception from picking is swallowed, which leaves the list empty so that
					// the prompt below reports that nothing was picked.
					picker.PickObject(l.GetText("PICK_DRAWING_PART"), out DrawingObject,out v);
					// When the pick gives no view, the view is taken from the picked object.
					if(v==null)v =DrawingObject.GetView();

					if (DrawingObject is Tekla.Structures.Drawing.Part)
					{
						// The definition keeps both the view and the object, so Run can recover
						// each of them from it.
						selectedObjects.Add(Tekla.Structures.Drawing.Tools.InputDefinitionFactory.CreateInputDefinition(v,DrawingObject));
					}
				}
				catch { }

				if (selectedObjects.Count == 0)
				{
					Operation.DisplayPrompt(l.GetText("DRAWING_PART_NOT_PICKED"));
				}
			}
			dialog.SetSelectedObjects(selectedObjects);
			dialog.RefreshDialog();
			return selectedObjects;
		}
		#endregion

		#region Run
		/// <summary>
		/// Always returns true. When selectedObjects is still null, the framework's input is used
		/// and given to the dialog. Only the first input is processed.
		/// </summary>
		public override bool Run(List<InputDefinition> input)
		{
			try
			{
				pelnovel.Security obj = pelnovel.Security.GetInstance();
				obj.SecretProgramNameString = ResourceStrings.GetString(12242);
				obj.SecretVersionNumberString = ResourceStrings.GetString(12160);
				if (obj.ObtainPermission(true))
				{
					if (selectedObjects == null)
					{
						selectedObjects = input;
						dialog.SetSelectedObjects(selectedObjects);
					}

					if (dialog.Enabled && input.Count > 0)
					{
						Tekla.Structures.Drawing.View view = Tekla.Structures.Drawing.Tools.InputDefinitionFactory.GetView(selectedObjects[0]) as Tekla.Structures.Drawing.View;

						if (Tekla.Structures.Drawing.Tools.InputDefinitionFactory.GetDrawingObject(selectedObjects[0]) is Tekla.Structures.Drawing.Part)
						{
							Tekla.Structures.Drawing.Part part = Tekla.Structures.Drawing.Tools.InputDefinitionFactory.GetDrawingObject(selectedObjects[0]) as Tekla.Structures.Drawing.Part;
							// The drawing part's ModelIdentifier leads to the model part; the cast
							// gives null if the model object is not a Part.
							Tekla.Structures.Model.Part mpart = modelObj.SelectModelObject(part.ModelIdentifier) as Tekla.Structures.Model.Part;

							DoActions(view, mpart, part);
						}
					}
				}
			}
			catch(Exception e)
			{
				e.ToString();
			}
			return true;
		}
		#endregion

		#region SupportingMehods
		private void DoActions(Tekla.Structures.Drawing.View v, Tekla.Structures.Model.Part part,Tekla.Structures.Drawing.Part DrawingPart)
		{
		
			Tekla.Structures.Geometry3d.CoordinateSystem cs = v.DisplayCoordinateSystem;
			Tekla.Structures.Model.WorkPlaneHandler savedWorkPlaneHandler = modelObj.GetWorkPlaneHandler();
			// Saved before any change, so it can be restored at the end of DoActions.
			Tekla.Structures.Model.TransformationPlane savedTransformationPlane = savedWorkPlaneHandler.GetCurrentTransformationPlane();

			// This is for deactivating active Transformation Plane
			modelObj.GetWorkPlaneHandler().SetCurrentTransformationPlane(new Tekla.Structures.Model.TransformationPlane());

			// From here on, model coordinates are read in the view's display system.
			Tekla.Structures.Model.TransformationPlane transformationplane = new Tekla.Structures.Model.TransformationPlane(cs);
			savedWorkPlaneHandler.SetCurrentTransformationPlane(transformationplane);

			// With no dimension option set, the work plane is only switched and then restored.
			if (dialog.DimensionOpenings || dialog.DimensionHoles || dialog.DimensionOutline || dialog.DimensionBorder)
			{
				part.Select();
				Tekla.Structures.Geometry3d.Vector v_temp1 = part.GetCoordinateSystem().AxisX;
				v_temp1.Normalize();

				Tekla.Structures.Geometry3d.Vector v_temp2 = part.GetCoordinateSystem().AxisY;
				v_temp2.Normalize();

				// The plane direction is whichever local axis is flatter in the view. For example,
				// X=(0,0.8,0.6) and Y=(1,0,0) give 0.6 > 0, so Y is used.
				if (Compare.GT(Math.Abs(v_temp1.Z), Math.Abs(v_temp2.Z)))
				{
					v_temp1 = v_temp2;
				}

				// Contour plates use a direction taken from the solid's X extent instead. For
				// example, min X 100 and max X 500 give (400,0,0), which normalizes to (1,0,0).
				if (part is Tekla.Structures.Model.ContourPlate)
				{
					Tekla.Structures.Model.Solid plateSolid = part.GetSolid(Tekla.Structures.Model.Solid.SolidCreationTypeEnum.HIGH_ACCURACY);
					Tekla.Structures.Geometry3d.Point minPoint = new Tekla.Structures.Geometry3d.Point(plateSolid.MinimumPoint.X, 0, plateSolid.MinimumPoint.Z);
					v_temp1 = new Vector(new Tekla.Structures.Geometry3d.Point(plateSolid.MaximumPoint.X, 0, plateSolid.MinimumPoint.Z) - minPoint);
					v_temp1.Normalize();
				}

				SetPlane sp = new SetPlane(modelObj);
				sp.AddModelObjects(new ModelObject[] { part });
				// The plane is given the view origin, the chosen direction and the view Z axis.
				// Every point list added before End goes to this same SetPlane.
				sp.Begin(new Point(0, 0, 0), v_temp1, new Vector(0, 0, 1));


				Tekla.Structures.Model.Solid modelSolid = part.GetSolid(Tekla.Structures.Model.Solid.SolidCreationTypeEnum.HIGH_ACCURACY);

				// The four points form a rectangle at Y=0 from the solid's extents. For example,
				// min (0,_,0) and max (300,_,200) give p1 (0,0,0), p2 (300,0,0), p3 (300,0,200)
				// and p4 = p1+(p3-p2) = (0,0,200).
				Tekla.Structures.Geometry3d.Point p1 = new Tekla.Structures.Geometry3d.Point(modelSolid.MinimumPoint.X, 0, modelSolid.MinimumPoint.Z);
				Tekla.Structures.Geometry3d.Point p2 = new Tekla.Structures.Geometry3d.Point(modelSolid.MaximumPoint.X, 0, modelSolid.MinimumPoint.Z);
				Tekla.Structures.Geometry3d.Point p3 = new Tekla.Structures.Geometry3d.Point(modelSolid.MaximumPoint.X, 0, modelSolid.MaximumPoint.Z);
				Tekla.Structures.Geometry3d.Point p4 = p1 + (p3 - p2);

				Polygon OpeningPolygonPlate = new Tekla.Structures.Model.Polygon();
				OpeningPolygonPlate.Points.Add(p1);
				OpeningPolygonPlate.Points.Add(p2);
				OpeningPolygonPlate.Points.Add(p3);
				OpeningPolygonPlate.Points.Add(p4);


				// For Exception Parts

				ArrayList ExcludeClasses = new ArrayList();
				ArrayList ExcludeParts = new ArrayList();
				if (dialog.DimensionOpenings)
				{
					// The texts are space-separated. An empty text splits into one empty entry,
					// which is dropped below.
					ExcludeClasses = new ArrayList(dialog.ExcludedClassesText.Split(' '));
					ExcludeParts = new ArrayList(dialog.ExcludedNamesText.Split(' '));
					if ((ExcludeClasses.Count == 1) && (ExcludeClasses[0].ToString() == ""))
					{
						ExcludeClasses = new ArrayList();
					}
					if ((ExcludeParts.Count == 1) && (ExcludeParts[0].ToString() == ""))
					{
						ExcludeParts = new ArrayList();
					}
					else
					{
						for (int i = 0; i < ExcludeParts.Count; i++)
						{
							// Names are uppercased so that DefineOperativePart compares them with
							// uppercased part names; classes are compared as typed.
							ExcludeParts[i] = (ExcludeParts[i] as String).ToUpper();
						}
					}
				}
				List<Part> p_list = DefineOperativePart(part, ExcludeClasses, ExcludeParts);
				Tekla.Structures.Model.Polygon OpeningPolygonPlate2;
				List<Tekla.Structures.Model.Polygon> list_Holes_polygons;
				List<List<LineSegment>> list_Slots_mrkup;
				// Returns the opening polygon and updates the rectangle by ref. It also gives a
				// second polygon, the hole polygons and the slot segments, all built from the kept
				// operative parts.
				Polygon OpeningPolygonPlate1 = PolygonTools.GetOpeningPolygon(part, modelObj, ref OpeningPolygonPlate, out OpeningPolygonPlate2, p_list, out list_Holes_polygons, out list_Slots_mrkup);
				sp.AddArrayList(OpeningPolygonPlate.Points);
				if (OpeningPolygonPlate2.Points.Count != 0)
				{
					sp.AddArrayList(OpeningPolygonPlate2.Points);
				}
				else
				{
					// With no points in the second polygon, it falls back to the first, which may
					// be null.
					OpeningPolygonPlate2 = OpeningPolygonPlate1;
				}
				// When there is no opening polygon, only the rectangle and the second polygon are
				// added, and the local conversion and renumbering below are skipped.
				if (OpeningPolygonPlate1 != null)
				{
					sp.AddArrayList(OpeningPolygonPlate1.Points);
					if (list_Holes_polygons.Count > 0)
					{
						for (int i = 0; i < list_Holes_polygons.Count; i++)
						{
							sp.AddArrayList(list_Holes_polygons[i].Points);
						}
					}
					if (list_Slots_mrkup.Count > 0)
					{
						for (int j = 0; j < list_Slots_mrkup.Count; j++)
						{
							List<LineSegment> cuts_temp = list_Slots_mrkup[j];
							for (int n = 0; n < cuts_temp.Count; n++)
							{
								sp.AddPoints(new Point[] { cuts_temp[n].Point1 });
								sp.AddPoints(new Point[] { cuts_temp[n].Point2 });
							}
						}
					}
				}

				// End is called before the polygons are converted below.
				sp.End();
				if (OpeningPolygonPlate1 != null)
				{
					PolygonTools.SetToUcsLocal(ref OpeningPolygonPlate1, true);
					PolygonTools.SetToUcsLocal(ref OpeningPolygonPlate, true);
					PolygonTools.SetToUcsLocal(ref OpeningPolygonPlate2, true);

					PolygonTools.UcsLocalOlist(ref list_Holes_polygons, false);
					PolygonTools.UcsLocalSlots(ref list_Slots_mrkup, false);

					// UpdateRemark puts the index of the polygon's lowest, leftmost point into
					// Num_Holes and UpdatePointNo renumbers the polygon to start there.
					int Num_Holes = 0;
					PolygonTools.UpdateRemark(OpeningPolygonPlate, ref Num_Holes);
					PolygonTools.UpdatePointNo(ref OpeningPolygonPlate, Num_Holes);

					PolygonTools.UpdateRemark(OpeningPolygonPlate1, ref Num_Holes);
					PolygonTools.UpdatePointNo(ref OpeningPolygonPlate1, Num_Holes);

					PolygonTools.UpdateRemark(OpeningPolygonPlate2, ref Num_Holes);
					PolygonTools.UpdatePointNo(ref OpeningPolygonPlate2, Num_Holes);

				}

				// Openings and holes each need their enable flag plus a horizontal or vertical
				// setting equal to 1.
				if ((dialog.DimensionOpenings && (dialog.OpeningHorizontal == 1 || dialog.OpeningVertical == 1)) || (dialog.DimensionHoles && (dialog.HoleHorizontal == 1 || dialog.HoleVertical == 1)))
				{
					OpeningDimensioner drw = new OpeningDimensioner(dialog, ref modelObj);
					drw.CreatePolygonMarks(v,DrawingPart, OpeningPolygonPlate1, OpeningPolygonPlate, OpeningPolygonPlate2, list_Holes_polygons, list_Slots_mrkup);
				}
			
				if (dialog.DimensionBorder || dialog.DimensionOutline)
				{
					BorderDimensioner drw1 = new BorderDimensioner(dialog, ref modelObj);
					drw1.DrawDimensions(v, OpeningPolygonPlate1, OpeningPolygonPlate, OpeningPolygonPlate2, list_Holes_polygons, list_Slots_mrkup);
				}
			}
			// Restores the saved plane also when no dimension option was set.
			savedWorkPlaneHandler.SetCurrentTransformationPlane(savedTransformationPlane);
		}
		/// <summary>
		/// Gathers the operative part of each boolean on the part, leaving out parts whose class is
		/// in ExcludeClasses or whose uppercased name is in ExcludeParts. Objects that are not
		/// BooleanParts are skipped. For example, with ExcludeParts ["CUT"], an operative part
		/// named "cut" is left out.
		/// </summary>
		private List<Part> DefineOperativePart(Part part, ArrayList ExcludeClasses, ArrayList ExcludeParts)
		{
			List<Part> List_Result = new List<Part>();
			foreach (ModelObject current in part.GetBooleans())
			{
				ModelObject modelObject = current;
				if (modelObject != null)
				{
					BooleanPart temp_bool_part = modelObject as BooleanPart;
					if (temp_bool_part != null)
					{
						// Select loads the boolean so that OperativePart is filled, and the second
						// Select loads the part's Class and Name before they are compared.
						modelObject.Select();
						Part operativePart = (modelObject as BooleanPart).OperativePart;
						operativePart.Select();
						if (ExcludeClasses.Count == 0 || (ExcludeClasses.Count != 0 && !ExcludeClasses.Contains(operativePart.Class)))
						{
							if (ExcludeParts.Count == 0 || (ExcludeParts.Count != 0 && !ExcludeParts.Contains(operativePart.Name.ToUpper())))
							{
								List_Result.Add(operativePart);
							}
						}
					}
				}
			}
			return List_Result;
		}
		#endregion
	}
}
