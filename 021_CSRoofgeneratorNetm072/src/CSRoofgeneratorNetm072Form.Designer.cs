using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Tekla.Structures.Dialog.UIControls;

namespace CS_Roof_generator_Net_m072
{
    public partial class CSRoofgeneratorNetm072Form
    {
        private IContainer components;
        private TabControl previewTabs;
        private PictureBox[] pictures;
        private SaveLoad saveLoad;

        // The preview's geometry, kept in the attribute file under the fields' own names: contours
        // as "x;y;...;999" (roofPosition), side field positions as "x;y" (upsPosition), peaks as
        // "x;y" (peakPosition) and the marked second-layer sides (peakNumberTextBox).
        private TextBox roofPosition1, roofPosition2, roofPosition3, roofPosition4, roofPosition5, roofPosition6, roofPosition7, roofPosition8, roofPosition9, roofPosition10,
            roofPosition11, roofPosition12, roofPosition13, roofPosition14, roofPosition15, roofPosition16, roofPosition17, roofPosition18, roofPosition19, roofPosition20,
            roofPosition21, roofPosition22, roofPosition23, roofPosition24, roofPosition25, roofPosition26, roofPosition27, roofPosition28, roofPosition29, roofPosition30,
            roofPosition31, roofPosition32, roofPosition33, roofPosition34, roofPosition35, roofPosition36, roofPosition37, roofPosition38, roofPosition39, roofPosition40,
            roofPosition41, roofPosition42, roofPosition43, roofPosition44, roofPosition45, roofPosition46, roofPosition47, roofPosition48, roofPosition49, roofPosition50,
            roofPosition51, roofPosition52, roofPosition53, roofPosition54, roofPosition55, roofPosition56, roofPosition57, roofPosition58, roofPosition59, roofPosition60;
        private TextBox upsPosition1, upsPosition2, upsPosition3, upsPosition4, upsPosition5, upsPosition6, upsPosition7, upsPosition8, upsPosition9, upsPosition10,
            upsPosition11, upsPosition12, upsPosition13, upsPosition14, upsPosition15, upsPosition16, upsPosition17, upsPosition18, upsPosition19, upsPosition20,
            upsPosition21, upsPosition22, upsPosition23, upsPosition24, upsPosition25, upsPosition26, upsPosition27, upsPosition28, upsPosition29, upsPosition30,
            upsPosition31, upsPosition32, upsPosition33, upsPosition34, upsPosition35, upsPosition36, upsPosition37, upsPosition38, upsPosition39, upsPosition40,
            upsPosition41;
        private TextBox peakPosition1, peakPosition2, peakPosition3, peakPosition4, peakPosition5, peakPosition6, peakPosition7;
        private TextBox peakNumberTextBox;
        private TextBox[] roofPositions;
        private TextBox[] upsPositions;
        private TextBox[] peakPositions;

        // Fields placed on the pictures: per side of the first and second layer, per inner corner,
        // per overhang (start of side N is Overlap N, its end Overlap N + 20).
        private FlowLayoutPanel[][] sideFields;
        private ComboBox[] cornerTypeBoxes;
        private TextBox[] overlapBoxes;

        // One row per peak: label, sides, roof height, then peakControls1..7.
        private Control[][] peakRows;
        private List<Control> peakNames;
        private List<Control> peakLabels;
        private List<Control> peakTextBoxes;
        private List<Control> peakControls1;
        private List<Control> peakControls2;
        private List<Control> peakControls3;
        private List<Control> peakControls4;
        private List<Control> peakControls5;
        private List<Control> peakControls6;
        private List<Control> peakControls7;
        private ComboBox rdDown;

        private ComboBox rdPanelLayout;
        private TextBox layoutTextBox;
        private CheckBox layoutCheckBox;
        private TextBox[] layoutRowBoxes;
        private IEnumerable<Control> layoutRows;

        private MaterialCatalog materialCatalog;
        private TextBox materialTextBox;

        // Slope symbols by direction of the side; the images of the missing .resx are blank.
        private ImageList posupitems, posuplitems, posdowritems, posdowlitems, negdowritems, negdowlitems, negupritems, neguplitems;

        #region Windows Form Designer generated code

        /// <summary>
        /// Creates the controls: four preview pictures with the fields placed on them, the plate
        /// and the peak tabs, the hidden position fields; binds them to attribute names and wires
        /// the handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.SuspendLayout();

            this.saveLoad = new SaveLoad { Name = "saveLoad", Location = new Point(0, 0), Size = new Size(830, 28) };
            this.previewTabs = new TabControl { Name = "previewTabs", Location = new Point(5, 30), Size = new Size(820, 580) };
            this.pictures = new PictureBox[4];
            string[] pictureNames = { "Roof", "Second layer", "Corners", "Overhangs" };
            for (int i = 0; i < pictures.Length; i++)
            {
                this.pictures[i] = new PictureBox { Name = "picture" + (i + 1), Location = new Point(0, 0), Size = new Size(795, 525) };
                TabPage page = new TabPage { Text = pictureNames[i], AutoScroll = true };
                page.Controls.Add(this.pictures[i]);
                this.previewTabs.TabPages.Add(page);
            }

            ImageList[] symbols =
            {
                this.posupitems = new ImageList(components), this.posuplitems = new ImageList(components),
                this.posdowritems = new ImageList(components), this.posdowlitems = new ImageList(components),
                this.negdowritems = new ImageList(components), this.negdowlitems = new ImageList(components),
                this.negupritems = new ImageList(components), this.neguplitems = new ImageList(components)
            };
            foreach (ImageList symbol in symbols)
            {
                symbol.ImageSize = new Size(25, 25);
                symbol.Images.Add(new Bitmap(25, 25));
            }

            // Hidden position fields
            this.roofPositions = PositionFields("roofPosition", 60);
            this.upsPositions = PositionFields("upsPosition", 41);
            this.peakPositions = PositionFields("peakPosition", 7);
            this.peakNumberTextBox = (TextBox)Bind(new TextBox { Visible = false }, "peakNumber");
            this.Controls.Add(this.peakNumberTextBox);

            // Side fields: slope symbol, angle, height, create; first layer also height offset and
            // overhang type.
            this.sideFields = new FlowLayoutPanel[2][];
            for (int layer = 0; layer < 2; layer++)
            {
                this.sideFields[layer] = new FlowLayoutPanel[Tools.MAXIMUMSIDE];
                for (int side = 0; side < Tools.MAXIMUMSIDE; side++)
                {
                    int n = side + 1 + layer * Tools.MAXIMUMSIDE;
                    FlowLayoutPanel panel = new FlowLayoutPanel { AutoSize = true, WrapContents = false, Visible = false, BackColor = Color.White };
                    panel.Controls.Add(new Label { Size = new Size(25, 25) });
                    panel.Controls.Add(Bind(new TextBox { Width = 40 }, "Angle" + n));
                    panel.Controls.Add(Bind(new TextBox { Width = 50 }, "Height" + n));
                    panel.Controls.Add(Bind(Options(45, "Yes", "No"), "CreateRoof" + n));
                    if (layer == 0)
                    {
                        panel.Controls.Add(Bind(new TextBox { Width = 40 }, "HeightOffset" + n));
                        panel.Controls.Add(Bind(new TextBox { Width = 25 }, "HangOverType" + n));
                    }
                    this.sideFields[layer][side] = panel;
                    this.pictures[layer].Controls.Add(panel);
                }
            }
            this.cornerTypeBoxes = new ComboBox[18];
            for (int i = 0; i < cornerTypeBoxes.Length; i++)
            {
                this.cornerTypeBoxes[i] = (ComboBox)Bind(Options(55, "Join", "Split"), "InnerCornerType" + (i + 1));
                this.cornerTypeBoxes[i].Visible = false;
                this.pictures[2].Controls.Add(this.cornerTypeBoxes[i]);
            }
            this.overlapBoxes = new TextBox[2 * Tools.MAXIMUMSIDE];
            for (int i = 0; i < overlapBoxes.Length; i++)
            {
                this.overlapBoxes[i] = (TextBox)Bind(new TextBox { Width = 45, Visible = false }, "Overlap" + (i + 1));
                this.pictures[3].Controls.Add(this.overlapBoxes[i]);
            }

            // Plates
            this.materialTextBox = new TextBox { Width = 120 };
            this.materialCatalog = new MaterialCatalog { Name = "materialCatalog", Size = new Size(120, 23) };
            this.rdPanelLayout = Options(120, "Layout field", "Layout rows");
            this.layoutTextBox = new TextBox { Width = 120 };
            this.layoutCheckBox = new CheckBox { Width = 120 };
            this.layoutRowBoxes = new[] { new TextBox { Width = 120 }, new TextBox { Width = 120 } };
            TableLayoutPanel plates = new TableLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, ColumnCount = 4 };
            AddRows(plates, new (string, Control)[]
            {
                ("CreatePlate", Options(120, "Plates", "Control lines", "Plates and control lines", "Lines", "Plates and lines")),
                ("FitPlates", Options(120, "Cut", "No cut")),
                ("PlateThickness", new TextBox { Width = 120 }),
                ("Material", this.materialTextBox),
                ("Name", new TextBox { Width = 120 }),
                ("Class", new TextBox { Width = 120 }),
                ("Prefix", new TextBox { Width = 120 }),
                ("StartNo", new TextBox { Width = 120 }),
                ("AssPrefix", new TextBox { Width = 120 }),
                ("AssStartNo", new TextBox { Width = 120 }),
                ("AssemblyName", new TextBox { Width = 120 }),
                ("Comment", new TextBox { Width = 120 }),
                ("DepthType", Options(120, "Middle", "Front", "Behind")),
                ("Depth", new TextBox { Width = 120 }),
                ("SetHeight", Options(120, "Picked heights", "All heights same")),
                ("OverlapType", Options(120, "Split", "Join")),
                ("RoofOverlap", new TextBox { Width = 120 }),
                ("PlateWidth", new TextBox { Width = 120 }),
                ("PlateHeight", new TextBox { Width = 120 })
            });
            string[] udaNames = { "udaNameOne", "udaNameTwo", "udaNameThree", "udaNameFour", "udaNameFive" };
            for (int i = 0; i < udaNames.Length; i++)
            {
                AddRows(plates, new (string, Control)[]
                {
                    (udaNames[i], new TextBox { Width = 120 }), ("UdaType" + (i + 1), Options(120, "String", "Integer", "Double")),
                    ("UdaValue" + (i + 1), new TextBox { Width = 120 })
                });
            }
            plates.Controls.AddRange(new Control[] { new Label { Text = "Catalog" }, this.materialCatalog, new Label { Text = "Layout" }, this.rdPanelLayout });
            plates.Controls.AddRange(new Control[] { this.layoutTextBox, this.layoutCheckBox, this.layoutRowBoxes[0], this.layoutRowBoxes[1] });
            TabPage platesPage = new TabPage { Text = "Plates" };
            platesPage.Controls.Add(plates);
            this.previewTabs.TabPages.Add(platesPage);

            // Peaks
            this.rdDown = Options(120, "Peak rows", "First peak");
            TableLayoutPanel peaks = new TableLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, ColumnCount = 10 };
            peaks.Controls.Add(this.rdDown);
            peaks.SetColumnSpan(this.rdDown, 10);
            this.peakRows = new Control[7][];
            for (int i = 0; i < peakRows.Length; i++)
            {
                TextBox sides = (TextBox)Bind(new TextBox { Width = 100 }, "Sides" + (i + 1));
                sides.Leave += new System.EventHandler(this.peakNameChanged);
                this.peakRows[i] = new Control[]
                {
                    new Label { Text = "P" + (i + 1), Width = 30 }, sides, Bind(new TextBox { Width = 60 }, "RoofHeight" + (i + 1)),
                    new Label { Text = "Sides", Width = 40 }, new Label { Text = "Type", Width = 40 }, Bind(Options(60, "Hip", "Flat"), "RoofType" + (i + 1)),
                    new Label { Text = "Height", Width = 45 }, new Label { Text = "Limit", Width = 40 },
                    Bind(Options(90, "No limit", "Exact", "Maximum"), "HeightLimit" + (i + 1)), new Label { Text = "mm", Width = 30 }
                };
                peaks.Controls.AddRange(new[] { peakRows[i][0], peakRows[i][3], peakRows[i][1], peakRows[i][4], peakRows[i][5],
                    peakRows[i][6], peakRows[i][2], peakRows[i][9], peakRows[i][7], peakRows[i][8] });
            }
            TabPage peaksPage = new TabPage { Text = "Peaks" };
            peaksPage.Controls.Add(peaks);
            this.previewTabs.TabPages.Add(peaksPage);

            this.Name = "CSRoofgeneratorNetm072Form";
            this.Text = "CS Roof generator .NET m072";
            this.ClientSize = new Size(830, 615);
            this.Controls.Add(this.saveLoad);
            this.Controls.Add(this.previewTabs);

            this.Load += new System.EventHandler(this.roofdimensionchanged);
            this.saveLoad.AttributesLoaded += new System.EventHandler(this.roofdimensionchanged);
            this.rdDown.SelectedIndexChanged += new System.EventHandler(this.uPanelLayoutChanged);
            this.rdPanelLayout.SelectedIndexChanged += new System.EventHandler(this.pnLayoutChanged);
            this.materialCatalog.SelectClicked += new System.EventHandler(this.materialCatalog_SelectClicked);
            this.materialCatalog.SelectionDone += new System.EventHandler(this.materialCatalog_SelectionDone);
            this.ResumeLayout(false);
        }

        #endregion

        private Control Bind(Control control, string attributeName)
        {
            control.Name = attributeName;
            this.structuresExtender.SetAttributeName(control, attributeName);
            return control;
        }

        private static ComboBox Options(int width, params string[] items)
        {
            ComboBox box = new ComboBox { Width = width, DropDownStyle = ComboBoxStyle.DropDownList };
            box.Items.AddRange(items);
            box.SelectedIndex = 0;
            return box;
        }

        private void AddRows(TableLayoutPanel table, (string, Control)[] rows)
        {
            foreach ((string name, Control control) in rows)
            {
                table.Controls.Add(new Label { Text = name, Width = 110 });
                table.Controls.Add(Bind(control, name));
            }
        }

        /// <summary>Creates the hidden fields name1..nameN, sets the designer fields of those names and binds them.</summary>
        private TextBox[] PositionFields(string name, int count)
        {
            TextBox[] boxes = new TextBox[count];
            for (int i = 0; i < count; i++)
            {
                boxes[i] = (TextBox)Bind(new TextBox { Visible = false }, name + (i + 1));
                typeof(CSRoofgeneratorNetm072Form).GetField(boxes[i].Name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(this, boxes[i]);
                this.Controls.Add(boxes[i]);
            }
            return boxes;
        }
    }
}
