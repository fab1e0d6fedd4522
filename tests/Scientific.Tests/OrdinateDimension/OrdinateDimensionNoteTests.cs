using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using CS_Ordinate_dim_function_Net_m035;
using Tekla.Structures.Drawing;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Xunit;

namespace Scientific.Tests.OrdinateDimension
{
    [Collection("Model")]
    public class OrdinateDimensionNoteTests
    {
        /// <summary>
        /// View at scale 10, UCS at the origin; the note is picked from (1000,400) to (3000,600)
        /// with a 45 degree slope, offsets 5 and 10 on the paper, label on top; the dimension
        /// attribute file "ordinate" gives brown lines and a text 3.5 high. The note measures the
        /// start point along UCS Y: 400, a text 3 * 0.8 * 3.5 * 10 = 84 wide and 35 high.
        /// </summary>
        [Fact]
        public void DrawNoteDrawsTheSlopedLineAndTheOrdinate()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(Path.Combine(folder, "attributes"));
            File.WriteAllText(Path.Combine(folder, "attributes", "ordinate.dim"), "color=Brown\nfont_height=3.5\n");
            File.WriteAllText(Path.Combine(folder, "model.xml"), "<Model><Objects/><Drawings><Drawing id='100' mark='[G.1]' active='true'>"
                + "<View id='101' scale='10' origin='0 0 0' axisX='1 0 0' axisY='0 1 0'/></Drawing></Drawings></Model>");
            Environment.SetEnvironmentVariable("TEKLA_MODEL", folder);
            ModelStore.Reset();
            var views = new DrawingHandler().GetActiveDrawing().GetSheet().GetViews();
            views.MoveNext();

            var note = new OrdinateDimensionNote(0, 0, 0, new Point(1000, 400, 0), new Point(3000, 600, 0), 45, 0, 5, 10,
                OrdinateDimensionNoteType.ANGLE, OrdinateDimensionLabelPosition.TOP, "ordinate") { View = (View)views.Current };
            note.DrawNote();
            new Model().CommitChanges();

            var view = XDocument.Load(Path.Combine(folder, "model.xml")).Descendants("View").Single();
            Assert.Equal(new[] { "Line", "Line", "Line", "Text" }, view.Elements().Select(e => e.Name.LocalName));
            Assert.Equal(new[] { "1050 400 0 > 2700 400 0", "2700 400 0 > 2900 600 0", "2900 600 0 > 3084 600 0" },
                view.Elements("Line").Select(e => (string)e.Attribute("start") + " > " + (string)e.Attribute("end")));
            Assert.All(view.Elements("Line"), e => Assert.Equal("Brown", (string)e.Attribute("color")));
            var text = view.Element("Text");
            Assert.Equal("400", (string)text.Attribute("text"));
            Assert.Equal("3042 617.5 0", (string)text.Attribute("point"));
        }
    }
}
