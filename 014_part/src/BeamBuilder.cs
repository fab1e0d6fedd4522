/*
 * Builds a socket onto a picked beam or column in a Tekla Structures model: a box part, optional
 * tubes running beneath and above it, and optional mill cuts. CreateBoxAndTubeBeams derives a
 * local frame from the host's coordinate system and gathers secondary beams and contour plates
 * through PartGeometry. It uses their vertex points to place two working points, then creates the
 * box in one of three profile styles chosen by BoxModel. Each new part is welded to the host
 * through ApplyDefaultWeldingProperties, which turns integer weld settings into a Weld with
 * GetWeldType. Openings are made with temporary parts: each is inserted, used as a boolean cut
 * where bounding boxes overlap, and then deleted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;
using Tekla.Structures;
using System.Windows.Forms;
using CS_Garsaza_sockets_Net_m083;


/// <summary>
/// Has no fields, and every member is static, so calls share no state beyond the model objects they
/// insert.
/// </summary>
class BeamBuilder
{
    /// <summary>
    /// Reads every size, offset, name and switch from myData and places parts relative to the
    /// picked point p. The order of steps matters: frame and side, exclusion lists, working points,
    /// box (BoxModel 0, 1 or 2), tubes beneath, tubes above, then the box mill. For any other
    /// BoxModel no box is made, the tube ends skip the box-size term, and the mill cut gets no
    /// profile. Parts inserted before an exception stay in the model.
    /// </summary>
    internal static void CreateBoxAndTubeBeams(Point p,  Beam myBeam, StructuresData myData)
    {
        try
        {
            // origin becomes the upper working point and point the lower one; both start at p and
            // are later moved along beamN and the normal.
            Point origin = new Point(p);
            Point point = new Point(p);		

            // The host's assembly is the search scope for the secondary beams and contour plates
            // collected below.
            Assembly assembly = myBeam.GetAssembly();

            double angle;

            CoordinateSystem beamCS = myBeam.GetCoordinateSystem();
            Vector beamRefX = new Vector();
            Vector beamN = new Vector();
            Vector Op3 = new Vector();

            Model model = new Model();
            CoordinateSystem modelCS = new CoordinateSystem();

            // Builds a right-handed frame (beamRefX, beamN, Op3). For a column, N is local X, Op3
            // is −Y and refX = X × (−Y) = −Z. For any other part, refX is X, N is Y and Op3 = X ×
            // Y = Z. In both cases refX × N equals Op3.
            if (myBeam.Type == Beam.BeamTypeEnum.COLUMN)
            {
                beamN = beamCS.AxisX;
                Op3 = beamCS.AxisY * -1;
                beamRefX = Vector.Cross(beamN, Op3);
            }
            else
            {
                beamRefX = beamCS.AxisX;
                beamN = beamCS.AxisY;
                Op3 = Vector.Cross(beamRefX, beamN);
            }

            // Unit axes let the dot products below give distances, and let scalar multiples of the
            // axes give lengths in model units.
            beamRefX.Normalize();
            beamN.Normalize();
            Op3.Normalize();

            // The default-constructed coordinate system supplies the global X axis as the
            // reference for the rotation angle.
            Vector modelX = modelCS.AxisX;
					
            modelX.Normalize();


            // This is the unsigned angle between global X and beamRefX, converted to degrees, so
            // it lies between 0 and 180. It later feeds RotationOffset = angle − 90. For example,
            // a part whose local X runs along global Y gives 90, so the offset is 0. A column
            // gives refX = −Z, which also gives 90.
            angle = PartGeometry.ToDegrees(modelX.GetAngleBetween(beamRefX));

            string test1;

            // normal starts as Op3 and is flipped when needed, so that it points from the host
            // toward the side of the picked point.
            Vector normal = new Vector(Op3);

            normal.Normalize(1);

            // A positive dot product means the host origin lies farther along Op3 than p, so p is
            // on the −Op3 side and the normal is reversed. A zero result takes the else branch.
            // The chosen text in test1 only travels into GetSecondaryContourPlates.
            if (Op3.Dot(new Vector(beamCS.Origin - p)) > 0)
            {
                normal = normal * -1;
                normal.Normalize();

                test1 = @"BTL_DR_32";
            }
            else
            {
                test1 = @"BTL_DL_32";
            }

            double offsetU;
            double offsetV;
            double offsetW;

            // Only offsetV is read later, as the size and shift of the type-1 mill cuts around the
            // tubes.
            PartGeometry.GetBeamExtents(myBeam, out offsetU, out offsetV, out offsetW);


            List<string> beamNames = PartGeometry.SplitAndTrim(myData.BeamNamesToExclude, true);
            List<string> beamMaterials = PartGeometry.SplitAndTrim(myData.BeamMaterialsToExclude, true);


            // Adding the socket's own tube and box names means parts with those names are excluded
            // from the secondary beams, so they are neither measured nor cut by later mills.
            beamNames.Add(myData.TubeName.Trim().ToUpper());
            beamNames.Add(myData.BoxName.Trim().ToUpper());


            // The beams in this list supply the vertex points for the working points, and they are
            // the targets of every mill cut below.
            List<Beam> beams = PartGeometry.GetSecondaryBeams(assembly, myBeam, beamNames, beamMaterials);

            // The host joins the list only when neither its trimmed, upper-cased name nor its
            // material is on an exclusion list, so an excluded host is neither measured nor
            // milled.
            if ((!(beamNames.Contains(myBeam.Name.Trim().ToUpper()))) && (!(beamMaterials.Contains(myBeam.Material.MaterialString.Trim().ToUpper()))))
            {
                beams.Add(myBeam);
            }


            // Collects the corner points of every collected beam; the highest and lowest of them
            // set the working points.
            List<Point> beamP = new List<Point>();


            foreach (Beam b in beams)
            {
                beamP.AddRange(PartGeometry.GetBeamVertexPoints(b));
            }


            // Contour plates have their own name and material exclusions. Their points only yield
            // the V extent that offsets the working points, and the plates themselves are cut by
            // the box mill.
            List<string> pn2excl = PartGeometry.SplitAndTrim(myData.CPNames2Excl, true);
            List<string> pm2excl = PartGeometry.SplitAndTrim(myData.CPMats2Excl, true);
            List<ContourPlate> cps = PartGeometry.GetSecondaryContourPlates(assembly, myBeam, pn2excl, pm2excl, test1);


            List<Point> cpPoints = new List<Point>();

            foreach (ContourPlate cp in cps)
            {
                cpPoints.AddRange(PartGeometry.GetContourPlateVertexPoints(cp));
            }


            double rU = 0;
            double offsetV_B = 0;
            double rW = 0;
            // Only offsetV_B is used; the U and W results are ignored.
            PartGeometry.MeasureExtents(cpPoints, beamCS, out rU, out offsetV_B, out rW);


            // When no beam points exist, origin and point both stay at p along beamN.
            if (beamP.Count > 0)
            {
                // The points are sorted by global Z, not by their position along beamN. The
                // highest vertex therefore sets origin and the lowest sets point.
                List<Point> projPoints = beamP.OrderBy(x => x.Z).ToList();

                // d1 is how far the top vertex lies along beamN from origin. Adding d1·beamN gives
                // origin the same beamN coordinate as that vertex. For example, a vertex 250 along
                // beamN from p moves origin by 250.
                double d1 = beamN.Dot(new Vector(projPoints[projPoints.Count - 1] - origin));
                double d2 = beamN.Dot(new Vector(projPoints[0] - point));

                origin += d1 * beamN;
                point += d2 * beamN;
            }

            // Both working points move by the same amount along the normal, namely the plates' V
            // extent plus the user's OffsetZ. This keeps the upper and lower points on one line
            // parallel to beamN.
            origin += offsetV_B * normal;
            origin += myData.OffsetZ * normal;

            point += offsetV_B * normal;
            point += myData.OffsetZ * normal;


            // The box axis starts BoxPosition along beamN from the lower point and runs BoxDepth
            // against the normal. For example, with BoxPosition 100 and BoxDepth 50, it runs from
            // point + 100·N to that point − 50·normal.
            Point newOrigin = new Point(point);
            Point newPoint = new Point(point);

            newOrigin += myData.BoxPosition * beamN;
            newPoint += myData.BoxPosition * beamN;
            newPoint -= myData.BoxDepth * normal;

            // BoxModel 0 makes a round box from a PIPE profile of BoxDiameter.
            if (myData.BoxModel == 0)
            {
                Beam beamBOX = new Beam(newOrigin, newPoint);

                beamBOX.PartNumber.Prefix = @"BTL";
                beamBOX.PartNumber.StartNumber = 1;
                beamBOX.AssemblyNumber.Prefix = @"BTL_";
                beamBOX.AssemblyNumber.StartNumber = 1;

                beamBOX.Name = myData.BoxName;
                beamBOX.Profile.ProfileString = @"PIPE" + myData.BoxDiameter.ToString();
                beamBOX.Material.MaterialString = myData.BoxMaterial;
                beamBOX.Class = @"5";

                beamBOX.Position.Depth = Position.DepthEnum.MIDDLE;
                beamBOX.Position.Rotation = Position.RotationEnum.TOP;
                beamBOX.Position.Plane = Position.PlaneEnum.MIDDLE;


                // The zone user property is written after Insert, once the part exists in the
                // model.
                beamBOX.Insert();

                beamBOX.SetUserProperty("ELE_zone", myData.Zone);


                // The opening shares the box axis but starts 1 unit outward along the normal, so
                // it passes through the open face. It stops BoxThickness short of the far end,
                // which leaves a bottom. For example, with depth 50 and thickness 3, the box spans
                // 0 to −50 along the normal and the opening spans +1 to −47.
                Point originHole = new Point(point);
                Point pointHole = new Point(point);

                Point o1 = originHole + myData.BoxPosition * beamN;
                pointHole += myData.BoxPosition * beamN;

                Vector p2 = 1 * normal;

                Point o2 = o1 + p2;

                pointHole -= (myData.BoxDepth - myData.BoxThickness) * normal;

                Beam beamHole = new Beam(o2, pointHole);

                beamHole.PartNumber.Prefix = @"PIPE";
                beamHole.PartNumber.StartNumber = 1;
                beamHole.AssemblyNumber.Prefix = @"BTBH";
                beamHole.AssemblyNumber.StartNumber = 1;

                beamHole.Name = @"GARSAZA SOCKET WELD OPENING";
                // The inner diameter is the outer diameter less twice the wall thickness, for
                // example 60 − 2·3 = 54.
                beamHole.Profile.ProfileString = @"PIPE" + (myData.BoxDiameter - 2 * myData.BoxThickness).ToString();
                beamHole.Material.MaterialString = @"DOES NOT MATTER";

                beamHole.Class = @"6.97";

                beamHole.Position.Depth = Position.DepthEnum.MIDDLE;
                beamHole.Position.Rotation = Position.RotationEnum.TOP;
                beamHole.Position.Plane = Position.PlaneEnum.MIDDLE;

                beamHole.Class = @"RIO_X";

                // The cut is only attempted when the opening part was inserted, and it is only
                // applied when the opening's and the box's bounding boxes overlap.
                if (beamHole.Insert())
                {

                    try
                    {
                        AABB aabbtube = new AABB(beamHole.GetSolid().MinimumPoint, beamHole.GetSolid().MaximumPoint);
                        AABB aabbbox = new AABB(beamBOX.GetSolid().MinimumPoint, beamBOX.GetSolid().MaximumPoint);

                        if (aabbtube.Collide(aabbbox))
                        {
                            BooleanPart booleanPart = new BooleanPart();

                            booleanPart.Father = beamBOX;
                            booleanPart.SetOperativePart(beamHole);
                            booleanPart.Type = BooleanPart.BooleanTypeEnum.BOOLEAN_CUT;

                            booleanPart.Insert();
                        }


                        // The operative part is deleted once the boolean part exists, so only the
                        // box stays in the model as a part.
                        beamHole.Delete();


                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.ToString());
                    }

                }

                // Welds the box to the host, with the host as the main object.
                BeamBuilder.ApplyDefaultWeldingProperties(myBeam, beamBOX, myData);
            }


            bool cntn = false;

            if (myData.BoxModel == 1)
            {

                cntn = false;
                Beam beamBOX = new Beam(newOrigin, newPoint);

                beamBOX.PartNumber.Prefix = @"BTL";
                beamBOX.PartNumber.StartNumber = 1;
                beamBOX.AssemblyNumber.Prefix = @"BTL_";
                beamBOX.AssemblyNumber.StartNumber = 1;

                beamBOX.Name = myData.BoxName;


                // The larger dimension always comes first in the PL string, and the rotation sets
                // its orientation. For example, H 80 × W 40 gives "PL80*40" with FRONT, while H 40
                // × W 80 gives "PL80*40" with TOP.
                if (myData.BoxHeight > myData.BoxWidth)
                {
                    beamBOX.Profile.ProfileString = @"PL" + myData.BoxHeight.ToString() + @"*" + myData.BoxWidth.ToString();
                    beamBOX.Position.Rotation = Position.RotationEnum.FRONT;
                }

                else
                {
                    beamBOX.Profile.ProfileString = @"PL" + myData.BoxWidth.ToString() + @"*" + myData.BoxHeight.ToString();
                    beamBOX.Position.Rotation = Position.RotationEnum.TOP;
                }
                beamBOX.Material.MaterialString = myData.BoxMaterial;
                beamBOX.Class = @"5";


                beamBOX.Position.Depth = Position.DepthEnum.MIDDLE;

                beamBOX.Position.Plane = Position.PlaneEnum.MIDDLE;


                beamBOX.Insert();

                Solid boxSolid = beamBOX.GetSolid();

                // When the inserted solid's minimum and maximum points compare equal through
                // pelnovel.Geo.CompareTwoPoints3D, the plate has no extent. It is then deleted,
                // given a CH profile and inserted again, keeping the rotation chosen above.
                if(pelnovel.Geo.CompareTwoPoints3D(boxSolid.MaximumPoint, boxSolid.MinimumPoint))
                {
                    beamBOX.Delete();

                    cntn = true;

                    // Both branches produce the smaller dimension first. For example, H 80 × W 40
                    // and H 40 × W 80 both give "CH40*80*40*80".
                    if (myData.BoxHeight > myData.BoxWidth)
                    {
                        beamBOX.Profile.ProfileString = @"CH" + myData.BoxWidth.ToString() + @"*" + myData.BoxHeight.ToString() + @"*" +myData.BoxWidth.ToString() + @"*" + myData.BoxHeight.ToString();
                    }
                    else
                    {
                        beamBOX.Profile.ProfileString = @"CH" + myData.BoxHeight.ToString() + @"*" + myData.BoxWidth.ToString() + @"*" + myData.BoxHeight.ToString() + @"*" + myData.BoxWidth.ToString();
                    }


                    beamBOX.Insert();
                }


                // The opening below uses the same axis construction as for BoxModel 0: 1 unit
                // outward, stopping BoxThickness before the far end.
                beamBOX.SetUserProperty("ELE_zone", myData.Zone);

                Point originHole = new Point(point);
                Point pointHole = new Point(point);

                Point o1 = originHole + myData.BoxPosition * beamN;
                pointHole += myData.BoxPosition * beamN;

                Vector p2 = 1 * normal;

                Point o2 = o1 + p2;

                pointHole -= (myData.BoxDepth - myData.BoxThickness) * normal;

                Beam beamHole = new Beam(o2, pointHole);

                beamHole.PartNumber.Prefix = @"PIPE";
                beamHole.PartNumber.StartNumber = 1;
                beamHole.AssemblyNumber.Prefix = @"BTBH";
                beamHole.AssemblyNumber.StartNumber = 1;

                beamHole.Name = @"GARSAZA SOCKET WELD OPENING";

                // The opening follows the box's profile style, CH or PL, with each dimension
                // reduced by twice the thickness. For example, PL80*40 with thickness 3 gives
                // PL74*34.
                if (cntn)
                {
                    if (myData.BoxHeight > myData.BoxWidth)
                    {
                        beamHole.Profile.ProfileString = @"CH" + (myData.BoxWidth - 2 * myData.BoxThickness).ToString() + @"*" + (myData.BoxHeight - 2 * myData.BoxThickness).ToString() +
                            @"*" + (myData.BoxWidth - 2 * myData.BoxThickness).ToString() + @"*" + (myData.BoxHeight - 2 * myData.BoxThickness).ToString();
                        beamHole.Position.Rotation = Position.RotationEnum.FRONT;
                    }

                    else
                    {
                        beamHole.Profile.ProfileString = @"CH" + (myData.BoxHeight - 2 * myData.BoxThickness).ToString() + @"*" + (myData.BoxWidth - 2 * myData.BoxThickness).ToString() +
                            @"*" + (myData.BoxHeight - 2 * myData.BoxThickness).ToString() + @"*" + (myData.BoxWidth - 2 * myData.BoxThickness).ToString();
                        beamHole.Position.Rotation = Position.RotationEnum.TOP;
                    }
                }
                else
                {
                    if (myData.BoxHeight > myData.BoxWidth)
                    {
                        beamHole.Profile.ProfileString = @"PL" + (myData.BoxHeight - 2 * myData.BoxThickness).ToString() + @"*" + (myData.BoxWidth - 2 * myData.BoxThickness).ToString();
                        beamHole.Position.Rotation = Position.RotationEnum.FRONT;
                    }

                    else
                    {
                        beamHole.Profile.ProfileString = @"PL" + (myData.BoxWidth - 2 * myData.BoxThickness).ToString() + @"*" + (myData.BoxHeight - 2 * myData.BoxThickness).ToString();
                        beamHole.Position.Rotation = Position.RotationEnum.TOP;
                    }
                }

                beamHole.Material.MaterialString = @"DOES NOT MATTER";

                beamHole.Class = @"6.97";

                beamHole.Position.Depth = Position.DepthEnum.MIDDLE;

                beamHole.Position.Plane = Position.PlaneEnum.MIDDLE;

                beamHole.Class = @"RIO_X";


                if (beamHole.Insert())
                {

                    try
                    {
                        AABB aabbtube = new AABB(beamHole.GetSolid().MinimumPoint, beamHole.GetSolid().MaximumPoint);
                        AABB aabbbox = new AABB(beamBOX.GetSolid().MinimumPoint, beamBOX.GetSolid().MaximumPoint);

                        if (aabbtube.Collide(aabbbox))
                        {
                            BooleanPart booleanPart = new BooleanPart();

                            booleanPart.Father = beamBOX;
                            booleanPart.SetOperativePart(beamHole);
                            booleanPart.Type = BooleanPart.BooleanTypeEnum.BOOLEAN_CUT;

                            booleanPart.Insert();
                        }


                        beamHole.Delete();


                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.ToString());
                    }

                }

                BeamBuilder.ApplyDefaultWeldingProperties(myBeam, beamBOX, myData);

            }




            // BoxModel 2 uses a bare "height*width" profile string with no prefix. Its opening is
            // reduced by twice the thickness in the same way.
            if (myData.BoxModel == 2)
            {


                Beam beamBOX = new Beam(newOrigin, newPoint);

                beamBOX.PartNumber.Prefix = @"BTL";
                beamBOX.PartNumber.StartNumber = 1;
                beamBOX.AssemblyNumber.Prefix = @"BTL_";
                beamBOX.AssemblyNumber.StartNumber = 1;

                beamBOX.Name = myData.BoxName;


                beamBOX.Profile.ProfileString = myData.BoxHeight.ToString() + @"*" + myData.BoxWidth.ToString();


                beamBOX.Material.MaterialString = myData.BoxMaterial;
                beamBOX.Class = @"5";


                beamBOX.Position.Depth = Position.DepthEnum.MIDDLE;
                beamBOX.Position.Rotation = Position.RotationEnum.TOP;
                beamBOX.Position.Plane = Position.PlaneEnum.MIDDLE;


                beamBOX.Insert();


                beamBOX.SetUserProperty("ELE_zone", myData.Zone);


                Point originHole = new Point(point);
                Point pointHole = new Point(point);

                Point o1 = originHole + myData.BoxPosition * beamN;
                pointHole += myData.BoxPosition * beamN;

                Vector p2 = 1 * normal;

                Point o2 = o1 + p2;

                pointHole -= (myData.BoxDepth - myData.BoxThickness) * normal;

                Beam beamHole = new Beam(o2, pointHole);

                beamHole.PartNumber.Prefix = @"PIPE";
                beamHole.PartNumber.StartNumber = 1;
                beamHole.AssemblyNumber.Prefix = @"BTBH";
                beamHole.AssemblyNumber.StartNumber = 1;

                beamHole.Name = @"GARSAZA SOCKET WELD OPENING";


                    beamHole.Profile.ProfileString =  (myData.BoxHeight - 2 * myData.BoxThickness).ToString() + @"*" +  (myData.BoxWidth - 2 * myData.BoxThickness).ToString();


                beamHole.Material.MaterialString = @"DOES NOT MATTER";

                beamHole.Class = @"6.97";

                beamHole.Position.Depth = Position.DepthEnum.MIDDLE;
                beamHole.Position.Rotation = Position.RotationEnum.TOP;
                beamHole.Position.Plane = Position.PlaneEnum.MIDDLE;

                beamHole.Class = @"RIO_X";


                if (beamHole.Insert())
                {

                    try
                    {
                        AABB aabbtube = new AABB(beamHole.GetSolid().MinimumPoint, beamHole.GetSolid().MaximumPoint);
                        AABB aabbbox = new AABB(beamBOX.GetSolid().MinimumPoint, beamBOX.GetSolid().MaximumPoint);

                        if (aabbtube.Collide(aabbbox))
                        {
                            BooleanPart booleanPart = new BooleanPart();

                            booleanPart.Father = beamBOX;
                            booleanPart.SetOperativePart(beamHole);
                            booleanPart.Type = BooleanPart.BooleanTypeEnum.BOOLEAN_CUT;

                            booleanPart.Insert();
                        }


                        beamHole.Delete();


                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.ToString());
                    }

                }

                // This is the same weld as for the other box styles, joining the host and the new
                // box.
                BeamBuilder.ApplyDefaultWeldingProperties(myBeam, beamBOX, myData);
            }



            // Creates TubeBeneath tubes from the lower working point up to the box. Exactly two
            // tubes are shifted by ±½·TubeDiameter along beamRefX so they lie side by side and
            // touch. With any other count, every tube shares one centreline.
            if (myData.TubeBeneath > 0)
            {
                for (int i = 0; i < myData.TubeBeneath; i++)
                {
                    Point origin1 = new Point(point);
                    Point point1 = new Point(point);

                    if (myData.TubeBeneath == 2 && i == 0)
                    {
                        origin1 -= 0.5 * myData.TubeDiameter * beamRefX;
                        point1 -= 0.5 * myData.TubeDiameter * beamRefX;
                    }
                    if (myData.TubeBeneath == 2 && i == 1)
                    {
                        origin1 += 0.5 * myData.TubeDiameter * beamRefX;
                        point1 += 0.5 * myData.TubeDiameter * beamRefX;
                    }

                    // Moving against the normal by BoxDepth − ½·TubeDiameter puts the tube's outer
                    // face on the box's far-end plane. For example, depth 50 and diameter 20 place
                    // the centre at −40, so the tube spans −30 to −50.
                    origin1 -= (myData.BoxDepth - 0.5 * myData.TubeDiameter) * normal;
                    point1 -= (myData.BoxDepth - 0.5 * myData.TubeDiameter) * normal;

                    // Only the start moves back by OffsetBeneath. A negative value moves it
                    // forward along beamN.
                    origin1 -= myData.OffsetBeneath * beamN;


                    // The tube end stops at the box's lower face, which lies half the box size
                    // before BoxPosition. For example, BoxPosition 100 and diameter 60 give 70.
                    if (myData.BoxModel == 0)
                    {
                        point1 += (myData.BoxPosition - 0.5 * myData.BoxDiameter) * beamN;
                    }
                    else if (myData.BoxModel == 1)
                    {
                        point1 += (myData.BoxPosition - 0.5 * myData.BoxHeight) * beamN;
                    }
                    else if (myData.BoxModel == 2)
                    {
                        point1 += (myData.BoxPosition - 0.5 * myData.BoxHeight) * beamN;
                    }


                    // origin1 and point1 differ only along beamN, so all three contour points lie
                    // on one line. With OffsetBeneath 20 and the base at 0, the points are at −40,
                    // −20 and the box face. With 0, the middle point sits ½·BoxPosition ahead of
                    // the start.
                    ContourPoint p14 = new ContourPoint(new Point(origin1), null);
                    ContourPoint p15 = new ContourPoint(new Point(origin1), null);
                    ContourPoint p16 = new ContourPoint(new Point(point1), null);

                    if (myData.OffsetBeneath > 0)
                    {
                        p14 = new ContourPoint(new Point(origin1 - myData.OffsetBeneath * beamN), null);
                        p15 = new ContourPoint(new Point(origin1), null);
                    }

                    else if (myData.OffsetBeneath < 0)
                    {
                        p14 = new ContourPoint(new Point(origin1), null);
                        p15 = new ContourPoint(new Point(origin1 - myData.OffsetBeneath * beamN), null);
                    }
                    else
                    {
                        p14 = new ContourPoint(new Point(origin1), null);
                        p15 = new ContourPoint(new Point(origin1 + 0.5 * myData.BoxPosition * beamN), null);
                    }


                    // The tube is a PolyBeam, so it follows the three contour points in order.
                    PolyBeam beam_poly = new PolyBeam(PolyBeam.PolyBeamTypeEnum.BEAM);

                    beam_poly.AddContourPoint(p14);
                    beam_poly.AddContourPoint(p15);
                    beam_poly.AddContourPoint(p16);

                    beam_poly.PartNumber.Prefix = @"BTL";
                    beam_poly.PartNumber.StartNumber = 1;
                    beam_poly.AssemblyNumber.Prefix = @"BTL_";
                    beam_poly.AssemblyNumber.StartNumber = 1;

                    beam_poly.Name = myData.TubeName;
                    beam_poly.Profile.ProfileString = @"PIPE" + myData.TubeDiameter.ToString();
                    beam_poly.Material.MaterialString = myData.TubeMaterial;
                    beam_poly.Class = @"5";

                    beam_poly.Position.Depth = Position.DepthEnum.MIDDLE;
                    beam_poly.Position.Rotation = Position.RotationEnum.TOP;
                    beam_poly.Position.Plane = Position.PlaneEnum.MIDDLE;

                    beam_poly.Insert();

                    beam_poly.SetUserProperty("ELE_zone", myData.Zone);

                    // Each tube is welded to the host as its own secondary object.
                    BeamBuilder.ApplyDefaultWeldingProperties(myBeam, beam_poly, myData);

                    // The mill cut runs along origin1–point1, which is the tube axis without the
                    // extra p14 lead-in. It cuts every collected beam whose bounding box overlaps
                    // it, but not the contour plates.
                    if(myData.MillBeneath == 1)
                    {
                        Point origin_m = new Point(origin1);
                        Point point_m = new Point(point1);

                        // By default the cut is a square of TubeDiameter plus the tolerance on
                        // each side.
                        string boxprop = (myData.TubeDiameter + myData.MillBeneathTolerance).ToString() + @"*" + (myData.TubeDiameter + myData.MillBeneathTolerance).ToString();



                        // Type 1 uses the host's V extent as one profile dimension. Its axis moves
                        // along the normal by ½·(offsetV − TubeDiameter). For example, offsetV 200
                        // and diameter 20 give a shift of 90.
                        if (myData.MillBeneathType == 1)
                        {
                            boxprop = offsetV.ToString() + (@"*") + (myData.TubeDiameter + myData.MillBeneathTolerance).ToString();

                            origin_m -= 0.5 * myData.TubeDiameter * normal;
                            point_m -= 0.5 * myData.TubeDiameter * normal;

                            origin_m += 0.5 * offsetV * normal;
                            point_m += 0.5 * offsetV * normal;
                        }
                        else if (myData.MillBeneathType == 2)
                        {
                            // Type 2 cuts a round PIPE of the enlarged diameter.
                            boxprop = @"PIPE" + (myData.TubeDiameter + myData.MillBeneathTolerance).ToString();
                        }

                        Beam beamHole_m = new Beam(origin_m, point_m);


                        beamHole_m.PartNumber.Prefix = @"PIPE";
                        beamHole_m.PartNumber.StartNumber = 1;
                        beamHole_m.AssemblyNumber.Prefix = @"BTBH";
                        beamHole_m.AssemblyNumber.StartNumber = 1;

                        beamHole_m.Name = myData.MillBeneathName;

                        beamHole_m.Profile.ProfileString = boxprop;

                        beamHole_m.Material.MaterialString = @"DOES NOT MATTER";
                        beamHole_m.Class = @"6.97";

                        beamHole_m.Position.Depth = Position.DepthEnum.MIDDLE;
                        beamHole_m.Position.DepthOffset = 0;
                        beamHole_m.Position.Rotation = Position.RotationEnum.TOP;
                        // The rotation offset comes from the angle between global X and beamRefX;
                        // a 90° angle gives no offset.
                        beamHole_m.Position.RotationOffset = angle - 90;
                        beamHole_m.Position.Plane = Position.PlaneEnum.MIDDLE;
                        beamHole_m.Position.PlaneOffset = 0;
                        beamHole_m.Class = @"RIO_X";


                        // Unlike the box openings, this insert is not checked before the cut is
                        // attempted.
                        beamHole_m.Insert();



                        try
                        {
                            AABB aabbtube_m = new AABB(beamHole_m.GetSolid().MinimumPoint, beamHole_m.GetSolid().MaximumPoint);

                            foreach (Beam m in beams)
                            {
                                AABB aabb_m = new AABB(m.GetSolid().MinimumPoint, m.GetSolid().MaximumPoint);

                                if (aabbtube_m.Collide(aabb_m))
                                {
                                    BooleanPart booleanPart = new BooleanPart();

                                    booleanPart.Father = m;
                                    booleanPart.SetOperativePart(beamHole_m);
                                    booleanPart.Type = BooleanPart.BooleanTypeEnum.BOOLEAN_CUT;

                                    booleanPart.Insert();
                                }
                            }
                        }

                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.ToString());
                        }

                        // The cut part is deleted after the try block, so it is removed even if a
                        // cut throws.
                        beamHole_m.Delete();


                    }

                }
            }


            // Creates TubeAbove tubes from the box's upper face toward the upper working point.
            // The same two-tube side shift and normal offset are applied as for the tubes beneath.
            if (myData.TubeAbove > 0)
            {
                for (int i = 0; i < myData.TubeAbove; i++)
                {
                    // origin1 starts at the lower point and point1 at the upper one; origin1 is
                    // moved to the box face below.
                    Point origin1 = new Point(point);
                    Point point1 = new Point(origin);

                    if (myData.TubeAbove == 2 && i == 0)
                    {
                        origin1 -= 0.5 * myData.TubeDiameter * beamRefX;
                        point1 -= 0.5 * myData.TubeDiameter * beamRefX;
                    }
                    else if (myData.TubeAbove == 2 && i == 1)
                    {
                        origin1 += 0.5 * myData.TubeDiameter * beamRefX;
                        point1 += 0.5 * myData.TubeDiameter * beamRefX;
                    }

                    origin1 -= (myData.BoxDepth - 0.5 * myData.TubeDiameter) * normal;
                    point1 -= (myData.BoxDepth - 0.5 * myData.TubeDiameter) * normal;



                    // Only the end moves, by OffsetAbove along beamN. A negative value pulls it
                    // back.
                    point1 += myData.OffsetAbove * beamN;


                    // The start sits at the box's upper face, which lies half the box size beyond
                    // BoxPosition. For example, BoxPosition 100 and diameter 60 give 130.
                    if (myData.BoxModel == 0)
                    {
                        origin1 += (myData.BoxPosition + 0.5 * myData.BoxDiameter) * beamN;
                    }
                    else if (myData.BoxModel == 1)
                    {
                        origin1 += (myData.BoxPosition + 0.5 * myData.BoxHeight) * beamN;
                    }
                    else if (myData.BoxModel == 2)
                    {
                        origin1 += (myData.BoxPosition + 0.5 * myData.BoxHeight) * beamN;
                    }



                    // p19 is recomputed in every branch below, so these first values only stand
                    // until the offset sign is tested.
                    ContourPoint p17 = new ContourPoint(new Point(origin1), null);
                    ContourPoint p18 = new ContourPoint(new Point(point1), null);
                    ContourPoint p19 = new ContourPoint(new Point(point1 + myData.OffsetAbove * beamN), null);

                    // point1 already includes OffsetAbove. For a positive offset the last point
                    // therefore lies 2·OffsetAbove past the upper working point. For a negative
                    // offset p18 lies at 2·OffsetAbove and p19 at 1·OffsetAbove.
                    if (myData.OffsetAbove > 0)
                    {
                        p18 = new ContourPoint(new Point(point1), null);
                        p19 = new ContourPoint(new Point(point1 + myData.OffsetAbove * beamN), null);
                    }

                    else if (myData.OffsetAbove < 0)
                    {
                        p18 = new ContourPoint(new Point(point1 + myData.OffsetAbove * beamN), null);
                        p19 = new ContourPoint(new Point(point1), null);
                    }
                    else
                    {
                        // Each coordinate is the midpoint of the two ends: min + ½·(max − min).
                        // For example, X values of 0 and 100 give 50.
                        double xC =  0.5 * (Math.Max(origin1.X, point1.X) - Math.Min(origin1.X, point1.X)) + Math.Min(origin1.X, point1.X);
                        double yC = 0.5 * (Math.Max(origin1.Y, point1.Y) - Math.Min(origin1.Y, point1.Y)) + Math.Min(origin1.Y, point1.Y);
                        double zC = 0.5 * (Math.Max(origin1.Z, point1.Z) - Math.Min(origin1.Z, point1.Z)) + Math.Min(origin1.Z, point1.Z);

                        p18 = new ContourPoint(new Point(xC, yC, zC), null);
                        p19 = new ContourPoint(new Point(point1), null);
                    }


                    PolyBeam beam_poly = new PolyBeam(PolyBeam.PolyBeamTypeEnum.BEAM);

                    beam_poly.AddContourPoint(p17);
                    beam_poly.AddContourPoint(p18);
                    beam_poly.AddContourPoint(p19);

                    beam_poly.PartNumber.Prefix = @"BTL";
                    beam_poly.PartNumber.StartNumber = 1;
                    beam_poly.AssemblyNumber.Prefix = @"BTL_";
                    beam_poly.AssemblyNumber.StartNumber = 1;

                    beam_poly.Name = myData.TubeName;
                    beam_poly.Profile.ProfileString = @"PIPE" + myData.TubeDiameter.ToString();
                    beam_poly.Material.MaterialString = myData.TubeMaterial;
                    beam_poly.Class = @"5";

                    beam_poly.Position.Depth = Position.DepthEnum.MIDDLE;
                    beam_poly.Position.Rotation = Position.RotationEnum.TOP;
                    beam_poly.Position.Plane = Position.PlaneEnum.MIDDLE;

                    beam_poly.Insert();

                    beam_poly.SetUserProperty("ELE_zone", myData.Zone);

                    BeamBuilder.ApplyDefaultWeldingProperties(myBeam, beam_poly, myData);


                    // Mirrors the mill beneath, using MillAbove settings and the same type 0, 1
                    // and 2 profile choices.
                    if (myData.MillAbove == 1)
                    {
                        Point origin_m = new Point(origin1);
                        Point point_m = new Point(point1);

                        string boxprop = (myData.TubeDiameter + myData.MillAboveTolerance).ToString() + @"*" + (myData.TubeDiameter + myData.MillAboveTolerance).ToString();

                        if (myData.MillAboveType == 1)
                        {
                            boxprop = offsetV.ToString() + (@"*") + (myData.TubeDiameter + myData.MillAboveTolerance).ToString();

                            origin_m -= 0.5 * myData.TubeDiameter * normal;
                            point_m -= 0.5 * myData.TubeDiameter * normal;

                            origin_m += 0.5 * offsetV * normal;
                            point_m += 0.5 * offsetV * normal;
                        }
                        else if (myData.MillAboveType == 2)
                        {
                            boxprop = @"PIPE" + (myData.TubeDiameter + myData.MillAboveTolerance).ToString();
                        }

                        Beam beamHole_m = new Beam(origin_m, point_m);

                        beamHole_m.PartNumber.Prefix = @"PIPE";
                        beamHole_m.PartNumber.StartNumber = 1;
                        beamHole_m.AssemblyNumber.Prefix = @"BTBH";
                        beamHole_m.AssemblyNumber.StartNumber = 1;

                        beamHole_m.Name = myData.MillAboveName;

                        beamHole_m.Profile.ProfileString = boxprop;

                        beamHole_m.Material.MaterialString = @"DOES NOT MATTER";
                        beamHole_m.Class = @"6.97";

                        beamHole_m.Position.Depth = Position.DepthEnum.MIDDLE;
                        beamHole_m.Position.DepthOffset = 0;
                        beamHole_m.Position.Rotation = Position.RotationEnum.TOP;
                        beamHole_m.Position.RotationOffset = angle - 90;
                        beamHole_m.Position.Plane = Position.PlaneEnum.MIDDLE;
                        beamHole_m.Position.PlaneOffset = 0;
                        beamHole_m.Class = @"RIO_X";


                        beamHole_m.Insert();



                        try
                        {
                            AABB aabbtube_m = new AABB(beamHole_m.GetSolid().MinimumPoint, beamHole_m.GetSolid().MaximumPoint);

                            foreach (Beam m in beams)
                            {
                                AABB aabb_m = new AABB(m.GetSolid().MinimumPoint, m.GetSolid().MaximumPoint);

                                if (aabbtube_m.Collide(aabb_m))
                                {
                                    BooleanPart booleanPart = new BooleanPart();

                                    booleanPart.Father = m;
                                    booleanPart.SetOperativePart(beamHole_m);
                                    booleanPart.Type = BooleanPart.BooleanTypeEnum.BOOLEAN_CUT;

                                    booleanPart.Insert();
                                }
                            }
                        }

                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.ToString());
                        }

                        beamHole_m.Delete();

                    }

                }
            }

            // The box mill starts 10 units outward along the normal and ends 10 units beyond the
            // box's far end. For example, depth 50 spans +10 to −60. It cuts overlapping secondary
            // beams and contour plates.
            if (myData.MillBox == 1)
            {
                Point origin1 = new Point(point);
                Point point1 = new Point(point);

                origin1 += myData.BoxPosition * beamN;
                point1 += myData.BoxPosition * beamN;


                Vector p2 = 10 * normal;

                Point o2 = origin1 + p2;

                point1 -= (myData.BoxDepth + 10) * normal;

                Beam beam = new Beam(o2, point1);

                beam.PartNumber.Prefix = @"PIPE";
                beam.PartNumber.StartNumber = 1;
                beam.AssemblyNumber.Prefix = @"BTBH";
                beam.AssemblyNumber.StartNumber = 1;

                beam.Name = myData.MillBoxName;

                // The profile repeats the box's style, enlarged by MillTolerance. For example,
                // PIPE60 with tolerance 2 gives PIPE62. Under BoxModel 1, cntn picks CH or PL to
                // match what was actually inserted.
                if (myData.BoxModel == 0)
                {
                    beam.Profile.ProfileString = @"PIPE" + (myData.BoxDiameter + myData.MillTolerance).ToString();
                    beam.Position.Rotation = Position.RotationEnum.TOP;
                }

                else if (myData.BoxModel == 1)
                {
                    if (cntn)
                    {
                        if (myData.BoxHeight > myData.BoxWidth)
                        {
                            beam.Profile.ProfileString = @"CH" + (myData.BoxWidth + myData.MillTolerance).ToString() + @"*" + (myData.BoxHeight + myData.MillTolerance).ToString() +
                                @"*" + (myData.BoxWidth + myData.MillTolerance).ToString() + @"*" + (myData.BoxHeight + myData.MillTolerance).ToString();
                            beam.Position.Rotation = Position.RotationEnum.FRONT;
                        }

                        else
                        {
                            beam.Profile.ProfileString = @"CH" + (myData.BoxHeight + myData.MillTolerance).ToString() + @"*" + (myData.BoxWidth + myData.MillTolerance).ToString() +
                                @"*" + (myData.BoxHeight + myData.MillTolerance).ToString() + @"*" + (myData.BoxWidth + myData.MillTolerance).ToString();
                            beam.Position.Rotation = Position.RotationEnum.TOP;
                        }
                    }
                    else
                    {
                        if (myData.BoxHeight > myData.BoxWidth)
                        {
                            beam.Profile.ProfileString = @"PL" + (myData.BoxHeight + myData.MillTolerance).ToString() + @"*" + (myData.BoxWidth + myData.MillTolerance).ToString();
                            beam.Position.Rotation = Position.RotationEnum.FRONT;
                        }

                        else
                        {
                            beam.Profile.ProfileString = @"PL" + (myData.BoxWidth + myData.MillTolerance).ToString() + @"*" + (myData.BoxHeight + myData.MillTolerance).ToString();
                            beam.Position.Rotation = Position.RotationEnum.TOP;
                        }
                    }


                }
                else if (myData.BoxModel == 2)
                {

                    beam.Profile.ProfileString =(myData.BoxHeight + myData.MillTolerance).ToString() + @"*" + (myData.BoxWidth + myData.MillTolerance).ToString();
                    beam.Position.Rotation = Position.RotationEnum.TOP;

                }



                beam.Material.MaterialString = @"DOES NOT MATTER";
                beam.Class = @"6.97";

                beam.Position.Depth = Position.DepthEnum.MIDDLE;
                beam.Position.Plane = Position.PlaneEnum.MIDDLE;
                beam.Class = @"RIO_X";


                // The insert result is not checked; an exception from GetSolid ends the cuts and
                // is shown by the catch.
                beam.Insert();


                try
                {
                    AABB aabbtube = new AABB(beam.GetSolid().MinimumPoint, beam.GetSolid().MaximumPoint);


                    foreach (Beam b1 in beams)
                    {


                        AABB aabb = new AABB(b1.GetSolid().MinimumPoint, b1.GetSolid().MaximumPoint);

                        if (aabbtube.Collide(aabb))
                        {
                            BooleanPart booleanPart = new BooleanPart();

                            booleanPart.Father = b1;
                            booleanPart.SetOperativePart(beam);
                            booleanPart.Type = BooleanPart.BooleanTypeEnum.BOOLEAN_CUT;

                            booleanPart.Insert();
                        }
                    }

                    // The same cut body is reused for the contour plates, each tested against its
                    // own bounding box.
                    foreach (ContourPlate cp1 in cps)
                    {


                        AABB aabb1 = new AABB(cp1.GetSolid().MinimumPoint, cp1.GetSolid().MaximumPoint);

                        if (aabbtube.Collide(aabb1))
                        {
                            BooleanPart booleanPart = new BooleanPart();

                            booleanPart.Father = cp1;
                            booleanPart.SetOperativePart(beam);
                            booleanPart.Type = BooleanPart.BooleanTypeEnum.BOOLEAN_CUT;

                            booleanPart.Insert();
                        }
                    }



                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }

                // This runs after the catch, so the temporary cut part is removed even if a cut
                // failed.
                beam.Delete();
            }

        }
        catch (Exception ex)
        {
            // Reports any failure in the whole build; parts inserted before the failure are kept.
            MessageBox.Show(@"Error: " + ex.ToString());
        }
    }
		
		/// <summary>
		/// Maps integer codes 0 to 26 to weld types in a fixed order. Any other code returns the
		/// default-constructed enum value.
		/// </summary>
		private static BaseWeld.WeldTypeEnum GetWeldType(int tp)
		{
			BaseWeld.WeldTypeEnum weldtype = new BaseWeld.WeldTypeEnum();

			switch (tp)
			{
				case 0:
					weldtype = BaseWeld.WeldTypeEnum.WELD_TYPE_NONE;
					break;
				case 1:
					weldtype = BaseWeld.WeldTypeEnum.WELD_TYPE_FILLET;
					break;
				case 2:
					weldtype = BaseWeld.WeldTypeEnum.WELD_TYPE_BEVEL_GROOVE_SINGLE_V_BUTT;
					break;
				case 3:
					weldtype = BaseWeld.WeldTypeEnum.WELD_TYPE_BEVEL_GROOVE_SINGLE_BEVEL_BUTT;
					break;
				case 4:
					weldtype = BaseWeld.WeldTypeEnum.WELD_TYPE_SQUARE_GROOVE_SQUARE_BUTT;
					break;
				case 5:
					weldtype = BaseWeld.WeldTypeEnum.WELD_TYPE_SINGLE_V_BUTT_WITH_BROAD_ROOT_FACE;
					break;
				case 6:
					weldtype = BaseWeld.WeldTypeEnum.WELD_TYPE_SINGLE_BEVEL_BUTT_WITH_BROAD_ROOT_FACE;
					break;
				case 7:
					weldtype = BaseWeld.WeldTypeEnum.WELD_TYPE_U_GROOVE_SINGLE_U_BUTT;
					break;
				case 8:
					weldtype = BaseWeld.WeldTypeEnum.WELD_TYPE_J_GROOVE_J_BUTT;
					break;
				case 9:
					weldtype = BaseWeld.WeldTypeEnum.WELD_TYPE_FLARE_V_GROOVE;
					break;
				case 10:
					weldtype = BaseWeld.WeldTypeEnum.WELD_TYPE_FLARE_BEVEL_GROOVE;
					break;
				case 11:
					weldtype = BaseWeld.WeldTypeEnum.WELD_TYPE_EDGE_FLANGE;
					break;
				case 12:
					weldtype = BaseWeld.WeldTypeEnum.WELD_TYPE_CORNER_FLANGE;
					break;
				case 13:
					weldtype = BaseWeld.WeldTypeEnum.WELD_TYPE_PLUG;
					break;
				case 14:
					weldtype = BaseWeld.WeldTypeEnum.WELD_TYPE_BEVEL_BACKING;
					break;
				case 15:
					weldtype = BaseWeld.WeldTypeEnum.WELD_TYPE_SPOT;
					break;
				case 16:
					weldtype = BaseWeld.WeldTypeEnum.WELD_TYPE_SEAM;
					break;
				case 17:
					weldtype = BaseWeld.WeldTypeEnum.WELD_TYPE_SLOT;
					break;
				case 18:
					weldtype = BaseWeld.WeldTypeEnum.WELD_TYPE_PARTIAL_PENETRATION_SINGLE_BEVEL_BUTT_PLUS_FILLET;
					break;
				case 19:
					weldtype = BaseWeld.WeldTypeEnum.WELD_TYPE_PARTIAL_PENETRATION_SQUARE_GROOVE_PLUS_FILLET;
					break;
				case 20:
					weldtype = BaseWeld.WeldTypeEnum.WELD_TYPE_MELT_THROUGH;
					break;
				case 21:
					weldtype = BaseWeld.WeldTypeEnum.WELD_TYPE_STEEP_FLANKED_BEVEL_GROOVE_SINGLE_V_BUTT;
					break;
				case 22:
					weldtype = BaseWeld.WeldTypeEnum.WELD_TYPE_STEEP_FLANKED_BEVEL_GROOVE_SINGLE_BEVEL_BUTT;
					break;
				case 23:
					weldtype = BaseWeld.WeldTypeEnum.WELD_TYPE_EDGE;
					break;
                case 24:
                    weldtype = BaseWeld.WeldTypeEnum.WELD_TYPE_ISO_SURFACING;
                    break;
				case 25:
					weldtype = BaseWeld.WeldTypeEnum.WELD_TYPE_FOLD;
					break;
                case 26:
                    weldtype = BaseWeld.WeldTypeEnum.WELD_TYPE_INCLINED;
                    break;
			}

			return weldtype;

		}

		/// <summary>
		/// Builds a weld between the host (b1) and a new part (b2) from the welding settings in d1,
		/// then inserts it. Contour and finish codes are cast straight to their enums, so those
		/// integers must be valid enum values.
		/// </summary>
		private static void ApplyDefaultWeldingProperties(Beam b1, ModelObject b2, StructuresData d1)
		{
			Weld w = new Weld();
			try
			{
                w.MainObject = b1;
                w.SecondaryObject = b2;
                // The weld position is always plus Z, whatever the part orientation.
                w.Position = Weld.WeldPositionEnum.WELD_POSITION_PLUS_Z;

				w.SizeAbove = d1.weldingSizeAbove;
				w.SizeBelow = d1.weldingSizeBelow;

				w.TypeAbove = GetWeldType(d1.weldingTypeAbove);
				w.TypeBelow = GetWeldType(d1.weldingTypeBelow);

				w.AngleAbove = d1.weldingAngleAbove;
				w.AngleBelow = d1.weldingAngleBelow;

				w.ContourAbove = (BaseWeld.WeldContourEnum)d1.weldingContourAbove;
				w.ContourBelow = (BaseWeld.WeldContourEnum)d1.weldingContourBelow;

				w.FinishAbove = (BaseWeld.WeldFinishEnum)d1.weldingFinishAbove;
				w.FinishBelow = (BaseWeld.WeldFinishEnum)d1.weldingFinishBelow;

				w.LengthAbove = d1.weldingLengthAbove;
				w.LengthBelow = d1.weldingLengthBelow;

				w.PitchAbove = d1.weldingPitchAbove;
				w.PitchBelow = d1.weldingPitchBelow;

				// AroundWeld is true when weldingEdge is 0. ShopWeld is true only when weldingShop
				// is 1.
				w.AroundWeld = (d1.weldingEdge == 0);
				w.ShopWeld = (d1.weldingShop == 1);

				// One root face value, one effective throat value and one root opening value are
				// applied to both the above and below sides.
				w.RootFaceAbove = d1.weldingRFT;
				w.RootFaceBelow = d1.weldingRFT;

				// With stitching on, nonzero pitches on both sides give a staggered weld, a pitch
				// on one side gives an intermittent weld, and no pitch gives a continuous weld.
				// With stitching off, any nonzero pitch gives an intermittent weld, so staggered
				// welds are never chosen.
				if (d1.weldingStitch == 1)
				{
					if (pelnovel.Compare.NE(w.PitchAbove, 0) && pelnovel.Compare.NE(w.PitchBelow, 0))
					{
						w.IntermittentType = BaseWeld.WeldIntermittentTypeEnum.STAGGERED_INTERMITTENT;
					}

					else if (pelnovel.Compare.NE(w.PitchAbove, 0) || pelnovel.Compare.NE(w.PitchBelow, 0))
					{
						w.IntermittentType = BaseWeld.WeldIntermittentTypeEnum.INTERMITTENT;
					}

					else
					{
						w.IntermittentType = BaseWeld.WeldIntermittentTypeEnum.CONTINUOUS;
					}
				}

				else
				
				{
					if (pelnovel.Compare.NE(w.PitchAbove, 0) || pelnovel.Compare.NE(w.PitchBelow, 0))
					{
						w.IntermittentType = BaseWeld.WeldIntermittentTypeEnum.INTERMITTENT;
					}

					else
					{
						w.IntermittentType = BaseWeld.WeldIntermittentTypeEnum.CONTINUOUS;
					}
				}


                w.ReferenceText = d1.weldingText;

                w.EffectiveThroatAbove = d1.weldingEfThroat;
                w.EffectiveThroatBelow = d1.weldingEfThroat;

                w.RootOpeningAbove = d1.weldingRootOpening;
                w.RootOpeningBelow = d1.weldingRootOpening;

				// ConnectAssemblies is true only when weldingConnect is 1.
				w.ConnectAssemblies = (d1.weldingConnect == 1);

								
				w.Insert();
			}

			catch (Exception ex)
			{
				// The exception is not reported. If the weld fails, it is deleted and the caller
				// goes on with the next part.
				ex.ToString();
			
				if(w != null)
                {
					w.Delete();
					w = null;
				}

			}

		}

    }
