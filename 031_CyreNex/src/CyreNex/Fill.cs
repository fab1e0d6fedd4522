/*
 * Holds a start point, a profile string and two Tekla polygons for one fill; the setters are
 * protected, so outside code sets them only through the constructors and AddBooleanPart.
 */
using System;
using System.Text;

namespace CyreNex
{
    // Class to store information for fill generation on panel plates. 
    public class Fill
    {
        public Tekla.Structures.Geometry3d.Point startPoint
        { get; protected set; }

        public String profile
        { get; protected set; }

        public Tekla.Structures.Model.Polygon booleanPart
        { get; protected set; }

        public Tekla.Structures.Model.Polygon cutPlanes
        { get; protected set; }

        public Fill(Tekla.Structures.Geometry3d.Point startPoint, String profile, Tekla.Structures.Model.Polygon cutPlanes)
        {
            this.startPoint = startPoint;
            this.profile = profile;
            this.cutPlanes = cutPlanes;
        }

        /// <summary>
        /// Sets only the profile, from entry 23811 of EmbeddedStringTable; the other properties
        /// keep their defaults.
        /// </summary>
        public Fill()
        {
            this.profile = EmbeddedStringTable.GetString(23811);
        }

        /// <summary>
        /// Can be called again; each call replaces the stored polygon.
        /// </summary>
        public void AddBooleanPart(Tekla.Structures.Model.Polygon booleanPart)
        {
            this.booleanPart = booleanPart;
        }
    }
}
