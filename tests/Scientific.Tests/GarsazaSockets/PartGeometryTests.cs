/*
 * Builds a one-beam model in a fresh temporary folder, points TEKLA_MODEL at it and resets the
 * store. It then calls the non-public static GetBeamExtents by reflection and reads its three out
 * values back from the argument array.
 */
using System;
using System.IO;
using System.Reflection;
using CS_Garsaza_sockets_Net_m083;
using Tekla.Structures;
using Tekla.Structures.Model;
using Xunit;

namespace Scientific.Tests.GarsazaSockets
{
    [Collection("Model")]
    public class PartGeometryTests
    {
        /// <summary>
        /// A beam 300*200 from (0,0,0) to (3000,4000,0): 5000 long, 300 high (its Y axis, up), 200
        /// wide, measured over the vertices of its solid.
        /// </summary>
        [Fact]
        public void BeamExtentsAreMeasuredAlongItsAxes()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "model.xml"), "<Model><Objects><Beam id='1' name='STUD' profile='300*200'>"
                + "<Point x='0' y='0' z='0'/><Point x='3000' y='4000' z='0'/></Beam></Objects></Model>");
            Environment.SetEnvironmentVariable("TEKLA_MODEL", folder);
            ModelStore.Reset();
            var beam = (Beam)new Model().SelectModelObject(new Identifier(1));

            // The three nulls are the out-parameter slots; Invoke writes the results into args[1]
            // to args[3], so the same array must be read after the call.
            var args = new object[] { beam, null, null, null };
            typeof(StructuresData).Assembly.GetType("PartGeometry")
                .GetMethod("GetBeamExtents", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, args);

            // The expected order is height, width, length; the length 5000 is the distance from
            // (0,0,0) to (3000,4000,0), the square root of 9,000,000 + 16,000,000.
            Assert.Equal(new object[] { 300.0, 200.0, 5000.0 }, new[] { args[1], args[2], args[3] });
        }
    }
}
