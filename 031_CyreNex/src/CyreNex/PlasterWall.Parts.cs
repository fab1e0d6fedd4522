/*
 * Creates the parts other than frame beams and reads profile dimensions. GetProfileData gives four
 * numbers per profile string: from the catalog when it has the profile, otherwise from the digits
 * of the string. The frame code indexes those four values throughout. CreatePlateDimensions and
 * CreateFrameData turn the per-layer and per-profile arrays on _data into 6 Plates and 10
 * FrameProfile objects. CreateFrameFittings and AddContourPoint place rows of contour plates along
 * vertical frame beams, AddToMainAssemblyAndInsert adds insulation, and CreatePart gathers the
 * frame, layer and insulation assemblies under one wall assembly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Globalization;
using Tekla.Structures;
using Tekla.Structures.Catalogs;
using pelnovel;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Plugins;
namespace CyreNex
{
    public partial class PlasterWall
    {
        /// <summary>
        /// Calculates the width of the beam
        /// </summary>
        /// <param name="profile">Profile data which contains information about the frame element</param>
        /// <returns>Profile width</returns>
        private double getWidth(FrameProfile profile)
        {
            double width = 0;
            // An empty profile string gives 0; otherwise index 0 of the profile data is returned.
            if (profile.beamProfile != string.Empty)
            {
                List<double> varTmp = GetProfileData(profile.beamProfile);
                width = varTmp[0];
            }
            return width;
        }
        /// <summary>
        /// Maps plate layer positions 0, 1, 3 and 4 to steel plate slots 0 to 3; every other
        /// position, such as 2, gets -1 and so no steel plate.
        /// </summary>
        public int GetSteelLayerIndex(int plateLayerIndex)
        {
            int index = -1;
            switch (plateLayerIndex)
            {
                case 0:
                    index = 0;
                    break;
                case 1:
                    index = 1;
                    break;
                case 3:
                    index = 2;
                    break;
                case 4:
                    index = 3;
                    break;
            }
            return index;
        }

        /**
         * Creates frame fittings 
         * */
        private void CreateFrameFittings(List<FrameBeam> extraBeams, ref Assembly newAssembly,
            List<Plates> plateDimensions, double middleOffset)
        {
            // shiftBeam is doubleFrameWidth for frameType 3, and doubleFrameWidth minus twice
            // middleOffset otherwise; CreateWall calls this only for types 3 and 4.
            double shiftBeam = 0;
            if (_data.frameType == 3)
            {
                shiftBeam = _data.doubleFrameWidth;
            }
            else
            {
                shiftBeam = _data.doubleFrameWidth - (middleOffset * 2);
            }
            // All plates use the framePlate layer data, and the rows start from the wall solid's
            // minimum Y.
            Plates plate = plateDimensions[_data.framePlate];
            double minY = _wall.GetSolid().MinimumPoint.Y;
            foreach (FrameBeam item in extraBeams)
            {
                var beamP1Tmp = GetProfileData(item.profileData.beamProfile);
                // Only beams with equal start and end X, the vertical ones, get plates.
                if ((Compare.ZR(item.startPoint.X - item.endPoint.X)))
                {
                    {
                        // Each plate lies in a constant-X plane. As the Point constructors below
                        // show, minZ holds the first plate's bottom Y, while maxZ and maxY are the
                        // two Z edges, built from the beam's Z, middleOffset, the side offset and
                        // shiftBeam.
                        double beamP2Tmp1 = (middleOffset - beamP1Tmp[0]) / 2;
                        double minX = 0;
                        double minZ = minY + _data.framePlateBottomOffset;
                        double maxZ = item.startPoint.Z - middleOffset / 2 + _data.framePlateSideOffset + beamP2Tmp1;
                        double maxY = maxZ + shiftBeam + (2 * middleOffset) -
                            (_data.framePlateSideOffset * 2) - (beamP2Tmp1 * 2);
                        // The plate X sits half a plate thickness off the beam line, toward -X for
                        // upward edge studs and +X for the others; for inner studs it sits further
                        // toward -X by half the profile's index 1.
                        if (item.beamType == Constants.BeamType.innerVerticalProfile)
                        {
                            minX = item.startPoint.X - (beamP1Tmp[1] / 2 + plate.thickness / 2);
                        }
                        else if (Compare.LT(item.startPoint.Y, item.endPoint.Y))
                        {
                            minX = item.startPoint.X - (plate.thickness / 2);
                        }
                        else
                        {
                            minX = item.startPoint.X + (plate.thickness / 2);
                        }
                        Point startPoint1 = new Point(minX, minZ, maxZ);
                        Point endPoint1 = new Point(minX, minZ, maxY);
                        Point endPoint2 = new Point(minX, endPoint1.Y + _data.framePlateHeight, maxY);
                        Point startPoint2 = new Point(minX, startPoint1.Y + _data.framePlateHeight, maxZ);
                        // A plate is placed only when both its bottom and top Y lie within the
                        // beam's Y span.
                        if (Constants.IsBetween(startPoint1.Y, item.startPoint.Y, item.endPoint.Y) &&
                            Constants.IsBetween(endPoint2.Y, item.startPoint.Y, item.endPoint.Y))
                        {
                            AddContourPoint(startPoint1, endPoint1, endPoint2, startPoint2, ref newAssembly,
                                plate);
                        }
                        // framePlateGapNumber more plates follow, each framePlateGapDistance above
                        // the previous top. Example: base 0, bottom offset 100, height 200 and gap
                        // 600 give rows at 100 to 300, 900 to 1100 and 1700 to 1900.
                        for (int i = 0; i < _data.framePlateGapNumber; i++)
                        {
                            startPoint1.Y = startPoint2.Y + _data.framePlateGapDistance;
                            endPoint1.Y = endPoint2.Y + _data.framePlateGapDistance;
                            endPoint2.Y = endPoint1.Y + _data.framePlateHeight;
                            startPoint2.Y = startPoint1.Y + _data.framePlateHeight;
                            if (Constants.IsBetween(startPoint1.Y, item.startPoint.Y, item.endPoint.Y) &&
                                Constants.IsBetween(endPoint2.Y, item.startPoint.Y, item.endPoint.Y))
                            {
                                AddContourPoint(startPoint1, endPoint1, endPoint2, startPoint2, ref newAssembly,
                                    plate);
                            }
                        }
                    }
                }
            }
        }

        private void AddContourPoint(Point startPoint1, Point endPoint1, Point endPoint2, Point startPoint2,
            ref Assembly newAssembly, Plates plate)
        {

            ContourPlate platePlank = new ContourPlate();
            ContourPoint contourPoint1 = new ContourPoint(startPoint1, null);
            ContourPoint contourPoint2 = new ContourPoint(endPoint1, null);
            ContourPoint contourPoint3 = new ContourPoint(endPoint2, null);
            ContourPoint contourPoint4 = new ContourPoint(startPoint2, null);

            platePlank.Contour.AddContourPoint(contourPoint1);
            platePlank.Contour.AddContourPoint(contourPoint2);
            platePlank.Contour.AddContourPoint(contourPoint3);
            platePlank.Contour.AddContourPoint(contourPoint4);

            // The thickness becomes the profile string with any comma turned into a dot, so a
            // culture that writes a decimal comma still gives a dot.
            platePlank.Profile.ProfileString = plate.thickness.ToString().Replace(',', '.');
            platePlank.Class = plate.classNumber;
            platePlank.Material.MaterialString = plate.material;
            platePlank.PartNumber.Prefix = plate.prefix;
            platePlank.PartNumber.StartNumber = plate.startNumber;
            platePlank.Name = plate.name;
            // The plate is inserted before its user properties are set; its own assembly is then
            // deleted, and it joins newAssembly only when createAssembly is not 0.
            platePlank.Insert();
            platePlank.SetUserProperty("COMMENT", plate.comment);
            platePlank.SetUserProperty("ZONE", plate.zone);
            platePlank.GetAssembly().Delete();
            if (_data.createAssembly != 0)
            {
                newAssembly.Add(platePlank);
                newAssembly.Modify();
            }
        }

        /// <summary>
        /// Creates the plate data of each layer and updates the plate offsets
        /// </summary>
        /// <returns>List of plate data</returns>
        private List<Plates> CreatePlateDimensions(double wallWidth)
        {
            List<Plates> plates = new List<Plates>();
            // Exactly six layers are built, so each per-layer array on _data needs at least six
            // entries; each layer's start and end offsets are also clamped to the wall width by
            // updateOffsetValue.
            for (int i = 0; i < 6; i++)
            {
                plates.Add(new Plates(_data.thickness[i], _data.maxHeight[i], _data.maxWidth[i], _data.minHeight[i], _data.minWidth[i],
                    _data.prefix[i], _data.startNo[i], _data.material[i], _data.comment[i],
                    _data.zones[i], _data.name[i], _data.classNumbers[i],
                    _data.delta1[i], _data.delta2[i], _data.delta3[i], _data.delta4[i], _data.delta5[i], _data.delta6[i],
                    _data.flagLength[i], _wall, _data));
                double tmpStart = _data.startOffsets[i];
                double tmpEnd = _data.endOffsets[i];
                updateOffsetValue(ref tmpStart, ref tmpEnd,
                    _data.plateDisVer, wallWidth);
                _data.startOffsets[i] = tmpStart;
                _data.endOffsets[i] = tmpEnd;
            }
            return plates;
        }

        /// <summary>
        /// Creates the profile data of the frame elements
        /// </summary>
        private List<FrameProfile> CreateFrameData()
        {
            List<FrameProfile> profiles = new List<FrameProfile>();
            // Ten profiles are built in slot order; settings such as verticalProfile and
            // topProfile are indexes into this list.
            for (int i = 0; i < 10; i++)
            {
                profiles.Add(new FrameProfile(_data.beamProfile[i], _data.beamPrefix[i], _data.beamMaterial[i], _data.beamComment[i],
                    _data.beamName[i], _data.beamClass[i], _data.beamFinish[i], _data.beamZone[i], _data.beamStartNo[i],
                    _data.beamDirection[i], _data.beamRotation[i], _data.frameDirection));
            }
            return profiles;
        }

        /// <summary>
        /// Creates the insulation and adds it to the assembly
        /// </summary>
        private Assembly AddToMainAssemblyAndInsert(Assembly mainAssembly, List<LineSegment> lines, Polygon mainPolygon, List<Polygon> openings,
            List<FrameBeam> extraBeams, List<FrameBeam> frameBeams, double middleOffset)
        {
            // Insulation is made only when createInsulation is 0. A second insulation follows for
            // any frameType other than 0, and the assembly numbering is set only when the assembly
            // has a main part.
            if (_data.createInsulation == 0)
            {
                Insulation insulation = new Insulation(lines, _data.insulationThick, _data.insulationWidth, _data.insulationHeight,
                    _data.verticalPlayIn, _data.verticalPlayOut, _data.horizontalPlayIn, _data.horizontalPlayOut, _data.insulationName,
                    _data.insulationClass, _data.insulationZone, _data.insulationCom, _data.insulationMaterial, _data.createAssembly != 0,
                    mainPolygon, openings, _data.insPartPrefix, _data.insPartStNumber);
                mainAssembly = insulation.UpdateInsulationPolygons(extraBeams, openings, mainAssembly);
                if (_data.frameType != 0)
                {
                    insulation.CreateInsulationForSecondFrame(middleOffset, ref mainAssembly, openings);
                }
                if (mainAssembly.GetMainPart() != null)
                {
                    mainAssembly.AssemblyNumber.StartNumber = _data.insStartNo;
                    mainAssembly.AssemblyNumber.Prefix = _data.insPrefix;
                    mainAssembly.Name = _data.insulationAssName;
                    mainAssembly.Modify();
                }
            }
            return mainAssembly;
        }

        /// <summary>
        /// Collects all assemblies into the wall assembly
        /// </summary>
        private void CreatePart(Assembly frameAssembly, List<Assembly> profileAssembly, Assembly mainAssembly)
        {
            // A temporary beam, with profile and material strings from EmbeddedStringTable, is
            // inserted only to obtain a new assembly and is deleted at the end.
            Beam tmpBeam = new Beam(new Point(0, 0, 0), new Point(1000, 0, 0));
            tmpBeam.Profile.ProfileString = EmbeddedStringTable.GetString(59671);
            tmpBeam.Material.MaterialString = EmbeddedStringTable.GetString(59631);
            tmpBeam.Insert();
            Assembly wallAssembly = tmpBeam.GetAssembly();
            // createAssembly 2 uses the frame assembly itself as the wall assembly. Otherwise the
            // frame assembly, each layer assembly and the insulation assembly, when it has a main
            // part, are added to the new one, and the layer and insulation main parts get the
            // resistance properties.
            if (_data.createAssembly == 2)
            {
                wallAssembly = frameAssembly;
                SetResistanceProperties(wallAssembly);
            }
            else
            {
                wallAssembly.Add(frameAssembly);
                foreach (Assembly assembly in profileAssembly)
                {
                    wallAssembly.Add(assembly);
                    wallAssembly.Modify();
                    SetResistanceProperties(assembly.GetMainPart());
                }
                if (mainAssembly.GetMainPart() != null)
                {
                    wallAssembly.Add(mainAssembly);
                    wallAssembly.Modify();
                    SetResistanceProperties(mainAssembly.GetMainPart());
                }
            }
            wallAssembly.AssemblyNumber.StartNumber = _data.wallStartNo;
            wallAssembly.AssemblyNumber.Prefix = _data.wallPrefix;
            wallAssembly.Name = _data.wallAssembyName;
            wallAssembly.Modify();
            tmpBeam.Delete();
        }

        private void SetResistanceProperties(ModelObject modelObject)
        {
            // Writes the four resistance values under the user property names configured in _data.
            modelObject.SetUserProperty(_data.fireResistanceUDA, _data.fireResistance);
            modelObject.SetUserProperty(_data.noiseResistanceUDA, _data.noiseResistance);
            modelObject.SetUserProperty(_data.impactResistanceUDA, _data.impactResistance);
            modelObject.SetUserProperty(_data.humidityResistanceUDA, _data.humidityResistance);
        }

        /// <summary>
        /// Gets the dimensions of the profile from the catalog or from the profile string
        /// </summary>
        public static List<double> GetProfileData(string inputBeamProfileString)
        {
            // Catalog values win; the profile string is parsed only when the catalog returns
            // nothing.
            List<double> profileData = GetCatalogProfileData(inputBeamProfileString);
            if (profileData.Count == 0)
            {
                profileData = ParseProfileString(inputBeamProfileString);
            }
            return profileData;
        }

        private static List<double> GetCatalogProfileData(string profile)
        {
            ArrayList parameters = new ArrayList();
            List<double> profileData = new List<double>();
            double profileHeight = 0;
            double profileWidth = 0;
            double profileThickness = 0;
            double profileExtra = 0;
            ParametricProfileItem parametricItem = new ParametricProfileItem();
            LibraryProfileItem libraryItem = new LibraryProfileItem();
            // Parametric profiles are tried before library profiles; with neither match, the list
            // stays empty.
            if (parametricItem.Select(profile))
            {
                parameters = parametricItem.aProfileItemParameters;
            }
            else if (libraryItem.Select(profile))
            {
                parameters = libraryItem.aProfileItemParameters;
            }
            if (parameters.Count > 0)
            {
                string heightSymbol = EmbeddedStringTable.GetString(59617);
                string widthSymbol = EmbeddedStringTable.GetString(19135);
                string thicknessSymbol = EmbeddedStringTable.GetString(59623);
                string extraSymbol = EmbeddedStringTable.GetString(59621);
                // Each slot takes the parameter whose symbol equals its symbol, and symbols not
                // found leave 0. The width slot keeps the largest value among parameters whose
                // symbol equals or starts with the width symbol.
                foreach (ProfileItemParameter parameter in parameters)
                {
                    if (parameter.Symbol == heightSymbol)
                    {
                        profileHeight = parameter.Value;
                    }
                    else if (parameter.Symbol == widthSymbol)
                    {
                        if (Compare.GT(parameter.Value, profileWidth))
                        {
                            profileWidth = parameter.Value;
                        }
                    }
                    else if (parameter.Symbol == thicknessSymbol)
                    {
                        profileThickness = parameter.Value;
                    }
                    else if (parameter.Symbol == extraSymbol)
                    {
                        profileExtra = parameter.Value;
                    }
                    else if (parameter.Symbol.StartsWith(widthSymbol) && Compare.GT(parameter.Value, profileWidth))
                    {
                        profileWidth = parameter.Value;
                    }
                }
                profileData.Add(profileHeight);
                profileData.Add(profileWidth);
                profileData.Add(profileThickness);
                profileData.Add(profileExtra);
            }
            return profileData;
        }

        private static List<double> ParseProfileString(string profile)
        {
            List<double> profileData = new List<double>();
            // Splits on '-' and '*' and keeps only digits and decimal points, so signs are lost.
            string[] parts = profile.Split(new char[] { '-', '*' });
            // Example: A50*70*2 yields 50, 70 and 2 and then a 0 is added; PL10*200 yields 10 and
            // 200, then 200 again and 0. Parts that fail to parse, such as empty ones, are
            // dropped.
            for (int i = 0; i < parts.Length; i++)
            {
                parts[i] = keepDigits(parts[i]);
                double value;
                if (double.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                {
                    profileData.Add(value);
                }
            }
            // When only two numbers are found, the last is repeated to act as the thickness. With
            // no numbers at all, zero is used.
            if (profileData.Count == 0)
            {
                profileData.Add(0);
            }
            if (profileData.Count < 3)
            {
                profileData.Add(profileData[profileData.Count - 1]);
            }
            if (profileData.Count < 4)
            {
                profileData.Add(0);
            }
            return profileData;
        }

        private static string keepDigits(string text)
        {
            string result = string.Empty;
            // Only digits and dots are kept, so a decimal comma disappears: 1,5 becomes 15.
            for (int i = 0; i < text.Length; i++)
            {
                if ((text[i] >= '0' && text[i] <= '9') || text[i] == '.')
                {
                    result = result + text[i];
                }
            }
            return result;
        }
    }
}
