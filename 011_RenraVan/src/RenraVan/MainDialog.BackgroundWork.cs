/*
 * Runs the dialog's dimensioning as BackgroundWorker work and holds the helpers it needs.
 * DimensionPartsInBackground reads the selected parts of the active drawing and keeps those that
 * match the part filter. It groups them by view, then sets the shared view field and calls
 * CreateDimensions once per group. FormatDimensionValue(s) read that view field, so it must be set
 * before they run. Progress and completion handlers clamp the bar and write the status label on
 * the UI thread. Other helpers copy dimension template styling, toggle input boxes from combo
 * choices, insert symbols and axis marker beams, and measure part extents.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Tekla.Structures.Dialog;
using Tekla.Structures.Model;
using pelnovel;
using T3D = Tekla.Structures.Geometry3d;
using DG = System.Drawing;
using TD = Tekla.Structures.Drawing;
using TDUI = Tekla.Structures.Drawing.UI;
using TDT = Tekla.Structures.Drawing.Text;
using TSD = Tekla.Structures.Drawing.StraightDimensionSet;
using TSM = Tekla.Structures.Model;
using Model = Tekla.Structures.Model.Model;

namespace RenraVan
{
	public partial class MainDialog : ApplicationFormBase
	{
		/// <summary>
		/// Managed components are disposed only when disposing is true, while base.Dispose runs in
		/// every case.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Builds free-text attributes that copy the font and frame of a straight dimension set
		/// template, so added text matches the dimension text. Placing is fixed to the top-left
		/// quarter with word wrapping off.
		/// </summary>
		private Tekla.Structures.Drawing.Text.TextAttributes LoadTextAttributes(string templateName, TD.Part part)
		{
			TSD.StraightDimensionSetAttributes attributes = new TSD.StraightDimensionSetAttributes(part);
			attributes.LoadAttributes(templateName);

			TDT.TextAttributes textAttributes = new TDT.TextAttributes();
			textAttributes.PreferredPlacing = TD.PreferredTextPlacingTypes.AlongLinePlacingType();
			textAttributes.Font = attributes.Text.Font;

			// The dimension-set frame enum and the text frame enum are separate types, so each
			// value is mapped by hand; a value outside these five cases leaves the default frame
			// type of a new TextAttributes.
			switch (attributes.Text.Frame)
			{
				case TD.DimensionSetBaseAttributes.FrameTypes.NoFrame:
					textAttributes.Frame.Type = TD.FrameTypes.None;
					break;
				case TD.DimensionSetBaseAttributes.FrameTypes.Rectangle:
					textAttributes.Frame.Type = TD.FrameTypes.Rectangular;
					break;
				case TD.DimensionSetBaseAttributes.FrameTypes.Sharpened:
					textAttributes.Frame.Type = TD.FrameTypes.Sharpened;
					break;
				case TD.DimensionSetBaseAttributes.FrameTypes.Round:
					textAttributes.Frame.Type = TD.FrameTypes.Round;
					break;
				case TD.DimensionSetBaseAttributes.FrameTypes.Line:
					textAttributes.Frame.Type = TD.FrameTypes.Line;
					break;
			}

			textAttributes.PlacingAttributes.IsFixed = true;
			textAttributes.PlacingAttributes.PlacingQuarter.TopLeft = true;
			textAttributes.UseWordWrapping = false;

			return textAttributes;
		}
		/// <summary>
		/// Loads the template on each call to take its format, unit and precision. It passes the
		/// shared view field, so the caller must set view before calling.
		/// </summary>
		private string FormatDimensionValue(Tekla.Structures.Drawing.Part part, string templateName, double distance)
		{
			TSD.StraightDimensionSetAttributes attributes = new TSD.StraightDimensionSetAttributes(part);
			attributes.LoadAttributes(templateName);

			return SlabDimensionBuilder.GetDimensionText(view, distance, attributes.Format.Format, attributes.Format.Unit, attributes.Format.Precision);
		}
		/// <summary>
		/// Loads the template once for the whole list of distances rather than once per value as
		/// FormatDimensionValue does.
		/// </summary>
		private List<string> FormatDimensionValues(Tekla.Structures.Drawing.Part part, string templateName, List<double> distance)
		{
			TSD.StraightDimensionSetAttributes attributes = new TSD.StraightDimensionSetAttributes(part);
			attributes.LoadAttributes(templateName);

			return SlabDimensionBuilder.GetDimensionTexts(view, distance, attributes.Format.Format, attributes.Format.Unit, attributes.Format.Precision);
		}
		/// <summary>
		/// Inserts three 10x10 plate beams from the global origin as axis markers: 4000 along X,
		/// 2000 along Y and 1200 along Z, using the default coordinate system.
		/// </summary>
		private void CreateAxisBeams(string color = "")
		{
			T3D.CoordinateSystem planeCoordinateSys = new T3D.CoordinateSystem();
			// The cross product is taken before the axes are rescaled, so it is a unit Z direction
			// that Normalize then stretches to 1200.
			T3D.Vector vector = planeCoordinateSys.AxisX.Cross(planeCoordinateSys.AxisY);
			planeCoordinateSys.AxisX.Normalize(400 * 10);
			planeCoordinateSys.AxisY.Normalize(200 * 10);
			vector.Normalize(120 * 10);
			Model m = new Model();
			T3D.Point p = new T3D.Point(planeCoordinateSys.Origin + planeCoordinateSys.AxisX);
			T3D.Point p1 = new T3D.Point(planeCoordinateSys.Origin + planeCoordinateSys.AxisY);
			T3D.Point p2 = new T3D.Point(planeCoordinateSys.Origin + vector);
			// X line
			Beam b = new Beam(planeCoordinateSys.Origin, p);
			b.Profile.ProfileString = "PLATE" + 10 + "*" + 10;
			b.Material.MaterialString = "Longitudnial";
			b.Class = "Real";
			b.SetUserProperty("userDefinedAttributes.sds2_ignored_part", 1);
			b.Insert();

			// Y line
			Beam b1 = new Beam(planeCoordinateSys.Origin, p1);
			b1.Profile.ProfileString = "PLATE" + 10 + "*" + 10;
			b1.Material.MaterialString = "Longitudnial";
			b1.Class = "PART 9";
			b1.SetUserProperty("userDefinedAttributes.sds2_ignored_part", 1);
			b1.Insert();

			// Z line
			Beam b2 = new Beam(planeCoordinateSys.Origin, p2);
			b2.Profile.ProfileString = "PLATE" + 10 + "*" + 10;
			b2.Material.MaterialString = "Longitudnial";
			b2.Class = "PART 8";
			b2.SetUserProperty("userDefinedAttributes.sds2_ignored_part", 1);
			b2.Insert();

			// With the default color argument, no point is drawn, and only the three beams are
			// inserted.
			if (color != "")
			{// draw point
				pelnovel.UI.DrawPoint(planeCoordinateSys.Origin, color);
			}
			// One commit after all three inserts makes the beams appear together.
			m.CommitChanges();
		}

		/// <summary>
		/// The while loop acts only as a connection check, because every path inside it ends with
		/// break or return. At most one pass is made. Only GA, cast unit and assembly drawings are
		/// processed.
		/// </summary>
		private void DimensionPartsInBackground(object sender, System.ComponentModel.DoWorkEventArgs args)
		{
			drawingHandler = new TD.DrawingHandler();
			while (drawingHandler.GetConnectionStatus())
			{
				TD.Drawing drawing = drawingHandler.GetActiveDrawing();
				if (drawing == null)
				{
					Tekla.Structures.Model.Operations.Operation.DisplayPrompt(localization.GetText("SelectAnyOpenedDrawing"));
					break;
				}
				if ((drawing is TD.GADrawing) || (drawing is TD.CastUnitDrawing) || (drawing is TD.AssemblyDrawing))
				{
					List<ViewParts> selectedPartsList = new List<ViewParts>();
					// taking parts and their views from selected drawing objects
					try
					{
						// Dialog values are read inside the try, so a failure there shows a
						// message box and ends the work like any selection error.
						ReadDialogValues();
						TD.DrawingObjectEnumerator drawingM = drawingHandler.GetDrawingObjectSelector().GetSelected();
						drawingM.SelectInstances = false;
						List<int> processedPartNumber = new List<int>();
						Tekla.Structures.Drawing.Part drawingPart = null;
						TD.DrawingObject drawingObject = null;
						while (drawingM.MoveNext())
						{
							drawingObject = drawingM.Current;
							if (drawingObject != null)
							{
								if (drawingObject is Tekla.Structures.Drawing.Part)
								{
									drawingPart = drawingObject as Tekla.Structures.Drawing.Part;
									drawingPart.Select();
									// Model IDs are checked here to skip duplicates, so a part
									// selected twice is grouped once.
									if (!processedPartNumber.Contains(drawingPart.ModelIdentifier.ID))
									{
										processedPartNumber.Add(drawingPart.ModelIdentifier.ID);
										PartTypes selectedPartType = new PartTypes();
										selectedPartType.modelPart = model.SelectModelObject(drawingPart.ModelIdentifier) as Tekla.Structures.Model.Part;
										// The ID is recorded before the filter test, so a part
										// rejected here is not tested again if it appears twice.
										if (Tekla.Structures.Model.Operations.Operation.ObjectMatchesToFilter(selectedPartType.modelPart, partFilter))
										{
											selectedPartType.drawingPart = drawingPart;
											TD.View holdingView = drawingPart.GetView() as TD.View;
											// Views are matched with IsEqual by a linear search.
											// For example, parts A and B in view V1 and C in view
											// V2 yield [V1:{A,B}, V2:{C}].
											int viewIndex = -1;
											bool viewExist = false;
											if (selectedPartsList.Count > 0)
											{
												for (int i = 0; (i < selectedPartsList.Count) && (!viewExist); i++)
												{
													if (selectedPartsList[i].view.IsEqual(holdingView))
													{
														viewIndex = i;
														viewExist = true;
													}
												}
											}
											if (viewExist)
											{
												selectedPartsList[viewIndex].partsList.Add(selectedPartType);
											}
											else
											{
												ViewParts newView = new ViewParts();
												newView.view = holdingView;
												newView.partsList = new List<PartTypes>();
												newView.partsList.Add(selectedPartType);
												selectedPartsList.Add(newView);
											}
										}
									}
								}
							}
						}
					}
					catch (Exception ex)
					{
						MessageBox.Show(ex.Message);
						return;
					}
					// Dimensions are created only when at least one view group exists and at least
					// one direction is enabled for part or grid dimensioning.
					if ((selectedPartsList.Count > 0) && ((partDimension && (partLongitudnial || partTransversal)) || (gridDimension && (gridLongitudnial || gridTransversal))))
					{
						// The spacing is shared across views, so 30 with three view groups gives
						// 10. The field itself is overwritten.
						dimensionSpacing = dimensionSpacing / selectedPartsList.Count;
						for (int k = 0; k < selectedPartsList.Count; k++)
						{
							// The view field is set before CreateDimensions because
							// FormatDimensionValue and FormatDimensionValues read it.
							view = selectedPartsList[k].view;
							CreateDimensions((selectedPartsList[k].partsList), drawing);
						}
						// gridSpacingY is truncated to int and sent as the progress value;
						// UpdateProgressBar clamps it into the bar's range.
						backgroundWorker.ReportProgress((int)gridSpacingY);
					}
					// An empty selection shows a message box from the worker thread.
					if (selectedPartsList.Count == 0)
					{
						MessageBox.Show(localization.GetText("NoPartOnSelectedView"));
						return;
					}
					// Ends the loop after one processed drawing.
					break;
				}
				else
				{
					Tekla.Structures.Model.Operations.Operation.DisplayPrompt(localization.GetText("NoGaDrawing"));
					break;
				}
			}
		}

		/// <summary>
		/// Clamps the reported value into 0 to Maximum, so with Maximum 100, -5 gives 0 and 150
		/// gives 100.
		/// </summary>
		private void UpdateProgressBar(object sender, System.ComponentModel.ProgressChangedEventArgs e)
		{
			int sendProgress = e.ProgressPercentage;
			int MinimumVal = 0;
			if (sendProgress <= MinimumVal)
			{
				progressBar.Value = 0;
			}
			else if (e.ProgressPercentage <= (progressBar.Maximum))
			{
				progressBar.Value = e.ProgressPercentage;
			}
			else
			{
				progressBar.Value = progressBar.Maximum;
			}
		}

		/// <summary>
		/// The bar is reset only on cancellation, but the finished text is shown in every case.
		/// </summary>
		private void HandleWorkCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			if (e.Cancelled)
			{
				progressBar.Value = 0;
			}
			this.ShowMessageOnUiThread(localization.GetText("Finished"));
		}
		/// <summary>
		/// Invoke runs the label update on the thread that owns the label and waits for it to
		/// finish.
		/// </summary>
		private void ShowMessageOnUiThread(string writeString)
		{
			Action action = () => partTranLabel.Text = writeString;
			partTranLabel.Invoke(action);
		}

		/// <summary>
		/// Any choice other than the first entry enables the box. SelectedIndex -1 (no choice) also
		/// enables it, unlike the &gt;= 2 toggles, where -1 disables.
		/// </summary>
		private void TogglePartLineBox(object sender, EventArgs e)
		{
			if (partLineModeCombo.SelectedIndex != 0)
			{ partLineBox.Enabled = true; }
			else
			{ partLineBox.Enabled = false; }
		}

		/// <summary>
		/// The box is enabled only from the third entry on; the first two entries disable it.
		/// </summary>
		private void TogglePartOffsetBox(object sender, EventArgs e)
		{
			if (partOffsetCombo.SelectedIndex >= 2)
			{ partOffsetBox.Enabled = true; }
			else
			{ partOffsetBox.Enabled = false; }
		}

		private void ToggleGridLineBox(object sender, EventArgs e)
		{
			if (gridLineCombo.SelectedIndex >= 2)
			{ gridLineBox.Enabled = true; }
			else
			{ gridLineBox.Enabled = false; }
		}

		private void ToggleGridDimensionBox(object sender, EventArgs e)
		{
			if (gridDimensionCombo.SelectedIndex != 0)
			{ gridDimensionBox.Enabled = true; }
			else
			{ gridDimensionBox.Enabled = false; }
		}

		private void ToggleGridOffsetBox(object sender, EventArgs e)
		{
			if (gridOffsetModeCombo.SelectedIndex != 0)
			{
				gridOffsetBox.Enabled = true;
			}
			else
			{
				gridOffsetBox.Enabled = false;
			}
		}

		/// <summary>
		/// Inserts a brown point-placed symbol of height 0.5 at the given point in the given view.
		/// </summary>
		public void DrawSymbol(T3D.Point point, TD.View view)
		{
			TD.SymbolInfo symbolInfo = new TD.SymbolInfo("", 0);
			TD.Symbol.SymbolAttributes symbolAttributes = new TD.Symbol.SymbolAttributes();
			symbolAttributes.Height = 0.5;
			symbolAttributes.Color = TD.DrawingColors.Brown;
			symbolAttributes.Angle = 0;
			symbolAttributes.PreferredPlacing = TD.PreferredSymbolPlacingTypes.PointPlacingType();
			new TD.Symbol(view, point, symbolInfo, symbolAttributes).Insert();
		}

		/// <summary>
		/// Measures a part in its own coordinate system. Depth is the local Z extent, length the
		/// local X extent and width the local Y extent, each rounded. It then reorders these and
		/// the axis vectors by comparing the extents measured again with Z set to zero.
		/// </summary>
		private void MeasurePartBounds(TSM.Part part, out double depth, out double length, out T3D.Vector lengthAxis, out T3D.Vector sideAxis)
		{
			part.Select();
			SetPlane setPlane = new SetPlane(model);
			setPlane.AddModelObjects(new TSM.ModelObject[] { part });
			lengthAxis = part.GetCoordinateSystem().AxisX;
			lengthAxis.Normalize();
			sideAxis = part.GetCoordinateSystem().AxisY;
			sideAxis.Normalize();
			// The normal is computed from the normalized axes, so it is a unit vector when those
			// axes are perpendicular.
			T3D.Vector normal = T3D.Vector.Cross(lengthAxis, sideAxis);
			// Between Begin and End the solid's minimum and maximum points are read in the part's
			// coordinate system.
			setPlane.Begin(part.GetCoordinateSystem());
			T3D.Point maxPoint = part.GetSolid().MaximumPoint;
			T3D.Point minPoint = part.GetSolid().MinimumPoint;
			T3D.Point zStart = new T3D.Point(0, 0, minPoint.Z);
			T3D.Point zEnd = new T3D.Point(0, 0, maxPoint.Z);
			T3D.Point yStart = new T3D.Point(0, minPoint.Y, 0);
			T3D.Point yEnd = new T3D.Point(0, maxPoint.Y, 0);
			T3D.Point xStart = new T3D.Point(minPoint.X, 0, 0);
			T3D.Point xEnd = new T3D.Point(maxPoint.X, 0, 0);
			depth = Math.Round(T3D.Distance.PointToPoint(zStart, zEnd));
			length = Math.Round(T3D.Distance.PointToPoint(xStart, xEnd));
			double width = Math.Round(T3D.Distance.PointToPoint(yStart, yEnd));
			setPlane.AddPoints(new T3D.Point[] { xStart, xEnd, yStart, yEnd, zStart, zEnd });
			setPlane.End();
			// Zeroing Z leaves projectedZ, projectedX and projectedY to be measured from the
			// points as they stand after setPlane.End.
			zStart.Z = 0;
			zEnd.Z = 0;
			yStart.Z = 0;
			yEnd.Z = 0;
			xStart.Z = 0;
			xEnd.Z = 0;
			double projectedZ = Math.Round(T3D.Distance.PointToPoint(zStart, zEnd));
			double projectedX = Math.Round(T3D.Distance.PointToPoint(xStart, xEnd));
			double projectedY = Math.Round(T3D.Distance.PointToPoint(yStart, yEnd));
			// Compare.GT, LT and ZR are tolerant comparisons from pelnovel.
			if (Compare.GT(projectedY, projectedX))
			{
				if (Compare.GT(projectedY, projectedZ))
				{
					length = width;
					if (Compare.ZR(projectedZ) || Compare.LT(projectedZ, projectedX))
					{
						lengthAxis = sideAxis;
						sideAxis = normal;
					}
					else if (Compare.ZR(projectedX) || Compare.LT(projectedX, projectedZ))
					{
						T3D.Vector swapAxis = lengthAxis;
						lengthAxis = sideAxis;
						sideAxis = swapAxis;
					}
				}
				else
				{
					length = depth;
					depth = width;
					T3D.Vector swapAxis = lengthAxis;
					lengthAxis = normal;
					sideAxis = swapAxis;
				}
			}
			else if (Compare.GT(projectedY, projectedZ))
			{
				depth = width;
				sideAxis = normal;
			}
		}
	}
}
