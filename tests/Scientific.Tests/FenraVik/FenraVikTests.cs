/*
 * Runs the assembly viewer, the phase visualizer and the generic viewer's property classes against
 * a model held in a file. Each test first calls Open, which writes model.xml into a fresh
 * temporary folder, points TEKLA_MODEL at it and resets ModelStore. The test then starts view
 * models through reflection, raises host events on them and reads the results from the view model,
 * the model and the files written to the folder. The environment variable and ModelStore are
 * shared by the whole process, so the "Model" collection keeps these tests from running in
 * parallel with each other.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using FenraVik.AssemblyViewer;
using FenraVik.GenericViewer;
using FenraVik.PhaseVisualizer;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;
using ModelObjectSelector = Tekla.Structures.Model.UI.ModelObjectSelector;
using Xunit;

namespace Scientific.Tests.FenraVik
{
    /// <summary>
    /// The WPF extension's logic that runs under Mono: the assembly viewer and phase visualizer view
    /// models (WPF-free types) and the generic viewer's property classes. GenericPanelViewModel holds
    /// WPF fields and does not load under Mono, so its panel is not run here. A view model is started
    /// as the framework does (Initialize) and the host's events are raised through the delegates the
    /// view model signed up.
    /// </summary>
    [Collection("Model")]
    public class FenraVikTests
    {
        private static string Beam(int id, string attributes, string supplier = null)
        {
            // The SUPPLIER user attribute is written only when a supplier is given, so beams
            // without one do not appear in the supplier rows.
            string uda = supplier == null ? "" : $"<Uda name='SUPPLIER' value='{supplier}'/>";
            // Each beam lies at z equal to its id times 1000, so no two beams overlap; for
            // example, beam 3 runs from (0,0,3000) to (6000,0,3000).
            return $"<Beam id='{id}' {attributes}><Point x='0' y='0' z='{id * 1000}'/><Point x='6000' y='0' z='{id * 1000}'/>{uda}</Beam>";
        }

        private static string Open(string objects, string more = "")
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            // The attributes subfolder must exist because the phase visualizer writes its
            // PhaseSummoner.VObjGrp filter file there.
            Directory.CreateDirectory(Path.Combine(folder, "attributes"));
            File.WriteAllText(Path.Combine(folder, "model.xml"), "<Model><Objects>" + objects + "</Objects>" + more + "</Model>");
            Environment.SetEnvironmentVariable("TEKLA_MODEL", folder);
            // Reset comes after the environment variable is set, so the store reloads from the new
            // folder rather than keeping the previous test's objects.
            ModelStore.Reset();
            return folder;
        }

        private static void Select(int id)
        {
            // This replaces the host's selection with the single object that has this id, which
            // the next SelectionChange reads.
            new ModelObjectSelector().Select(new System.Collections.ArrayList { new Model().SelectModelObject(new Tekla.Structures.Identifier(id)) });
        }

        private static void Initialize(Fusion.ViewModel viewModel)
        {
            // Initialize is not public, so it is invoked through reflection, as the framework
            // would call it, before the panel's commands are used.
            typeof(Fusion.ViewModel).GetMethod("Initialize", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(viewModel, null);
        }

        /// <summary>Raises a host event on the Events object that the view model registered.</summary>
        private static void Raise(object viewModel, string eventName, params object[] arguments)
        {
            // Single throws unless the view model has exactly one Events field. If the named
            // delegate field is null, DynamicInvoke on it throws NullReferenceException.
            var events = viewModel.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Single(f => f.FieldType == typeof(Events)).GetValue(viewModel);
            ((Delegate)typeof(Events).GetField(eventName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(events)).DynamicInvoke(arguments);
        }

        private static string Printed(Action action)
        {
            var output = Console.Out;
            var writer = new StringWriter();
            Console.SetOut(writer);
            try
            {
                action();
            }
            finally
            {
                // The previous writer is restored in finally, so later tests still print to the
                // real console even if the action throws.
                Console.SetOut(output);
            }
            return writer.ToString();
        }

        /// <summary>
        /// Top-level A (id 12) holds T (30); top-level B (id 123) holds S (20), main part BEAM and a
        /// secondary PLATE; S has main part STIFF.
        /// </summary>
        private const string Assemblies =
            "<Assembly id='12' name='A' main='1'/><Assembly id='30' name='T' main='6' assembly='12'/>"
            + "<Assembly id='123' name='B' main='3'/><Assembly id='20' name='S' main='5' assembly='123'/>";

        /// <summary>
        /// Part 3 is B's main part, part 4 is its secondary plate, and part 5 is S's main part;
        /// only parts 6 and 3 carry a supplier.
        /// </summary>
        private static readonly string AssemblyParts =
            Beam(1, "name='COLUMN' assembly='12' assemblyPrefix='A'") + Beam(6, "name='TIE' assembly='30' assemblyPrefix='T' assemblyStart='4'", "Iron Co")
            + Beam(3, "name='BEAM' assembly='123' assemblyPrefix='B' assemblyStart='7' partPrefix='P' partStart='3'", "Steel Ltd")
            + Beam(4, "name='PLATE' assembly='123' partPrefix='p' partStart='9'") + Beam(5, "name='STIFF' assembly='20' assemblyPrefix='S' assemblyStart='2'");

        [Fact]
        public void AssemblyViewerBuildsTreeOfPickedAssembly()
        {
            // The selection in the file already holds assembly 123, so the first SelectionChange
            // builds B's tree.
            Open(Assemblies + AssemblyParts, "<Selection><Object id='123'/></Selection>");
            var viewer = new AssemblyViewerViewModel();

            Raise(viewer, "SelectionChange");

            var root = (SubAssembly)viewer.DirectoryItems.Single();
            Assert.Equal(("B", 0, "B7"), (root.Name, root.HierarchyLevel, root.ObjectPos));
            // Sub-assembly S sits at level 1, main part BEAM at 66 and secondary PLATE at 99; the
            // marks come from each prefix and start number, for example B plus 7 gives B7.
            Assert.Equal(new[] { "S 1 S2", "BEAM 66 P3", "PLATE 99 p9" }, root.Items.Select(i => i.Name + " " + i.HierarchyLevel + " " + i.ObjectPos));
            Assert.Equal(new[] { "STIFF 66" }, root.Items[0].Items.Select(i => i.Name + " " + i.HierarchyLevel));
            Assert.Same(root, viewer.SelectedItem);
            Assert.Equal(123, new ModelObjectSelector().GetSelectedObjects().Cast<ModelObject>().Single().Identifier.ID);
        }

        /// <summary>Ids 12 and 123: compared as text, "123" contains "12".</summary>
        [Fact]
        public void AssemblyViewerComparesAssemblyIds()
        {
            Open(Assemblies + AssemblyParts, "<Selection><Object id='123'/></Selection>");
            var viewer = new AssemblyViewerViewModel();
            Raise(viewer, "SelectionChange");

            // Object 30 is T, which lies inside A and not inside the B tree shown, so the viewer
            // prints the wrong-assembly message key and keeps B.
            Select(30);
            Assert.Contains("Dialog_WrongAssembleMessage", Printed(() => Raise(viewer, "SelectionChange")));
            Assert.Equal("B", viewer.DirectoryItems.Single().Name);

            // Picking A's own id 12 prints nothing and replaces the tree with A.
            Select(12);
            Assert.Equal("", Printed(() => Raise(viewer, "SelectionChange")));
            Assert.Equal("A", viewer.DirectoryItems.Single().Name);
        }

        private static GenericProperty ClassProperty()
        {
            // ClassProperty is looked up by name in the generic viewer's assembly; passing true
            // allows its constructor to be non-public.
            return (GenericProperty)Activator.CreateInstance(typeof(GenericProperty).Assembly.GetType("ClassProperty"), true);
        }

        [Fact]
        public void ClassPropertyListsSearchesFiltersAndCopies()
        {
            // Beam 4 has an empty class, so it gets no row.
            Open(Beam(1, "class='3'") + Beam(2, "class='3'") + Beam(3, "class='13'") + Beam(4, "class=''"));
            var property = ClassProperty();

            var rows = property.GetParts(new Model().GetModelObjectSelector().GetAllObjects());

            // The rows are ordered as text, so "13" comes before "3", and each row lists the ids
            // of every part with that class.
            Assert.Equal(new[] { "13: 3", "3: 1 2" }, rows.Select(r => r.DataString + ": " + string.Join(" ", r.TeklaObjects.Select(o => o.Identifier.ID))));
            // The "13" row is not matched by the search "3", although its text contains "3".
            Assert.Equal(new[] { "3" }, rows.Where(r => property.ContainsValue(r, "3")).Select(r => r.DataString));
            rows[1].IsSelected = true;
            Assert.Equal("PartFilterExpressions.Class == 3 BOOLEAN_OR\n", property.GetPropertyFilter(rows).ToString());

            var inserted = new Model().SelectModelObject(new Tekla.Structures.Identifier(4));
            // UpdateOnChange copies the selected row's class onto object 4; reading the object
            // back from the model confirms the change was stored.
            property.UpdateOnChange(inserted, rows[1]);
            Assert.Equal("3", ((Part)new Model().SelectModelObject(new Tekla.Structures.Identifier(4))).Class);
        }

        [Fact]
        public void AttributePropertiesListByReportPropertyOrUserAttribute()
        {
            Open(Assemblies + AssemblyParts);
            var mainMark = new MainMark();
            var supplier = new Supplier();
            // Supplier reads the user attribute named here; MainMark needs no name.
            supplier.Initialize("SUPPLIER");

            var marks = mainMark.GetParts(new Model().GetModelObjectSelector().GetAllObjects());
            var suppliers = supplier.GetParts(new Model().GetModelObjectSelector().GetAllObjects());

            // Each part is listed under its assembly's mark, so B's two parts 3 and 4 share the
            // row B7.
            Assert.Equal(new[] { "A1: 1", "B7: 3 4", "S2: 5", "T4: 6" }, marks.Select(r => r.DataString + ": " + string.Join(" ", r.TeklaObjects.Select(o => o.Identifier.ID))));
            Assert.Equal(new[] { "Iron Co", "Steel Ltd" }, suppliers.Select(r => r.DataString));
            suppliers[1].IsSelected = true;
            // A selected user-attribute row gives a CustomString filter, not a Class filter.
            Assert.Equal("PartFilterExpressions.CustomString(SUPPLIER) == Steel Ltd BOOLEAN_OR\n", supplier.GetPropertyFilter(suppliers).ToString());
            var inserted = new Model().SelectModelObject(new Tekla.Structures.Identifier(5));
            supplier.UpdateOnChange(inserted, suppliers[1]);
            string value = null;
            Assert.True(inserted.GetReportProperty("SUPPLIER", ref value));
            Assert.Equal("Steel Ltd", value);
        }

        /// <summary>
        /// Phase 10 comes first in the file and has no COMMENT_1, and only view 1 is marked
        /// selected.
        /// </summary>
        private const string Phases =
            "<Phases><Phase number='10' name='Roof'/><Phase number='1' name='Foundations'><Uda name='COMMENT_1' value='north side'/></Phase>"
            + "<Phase number='2' name='Walls'><Uda name='COMMENT_1' value='south'/></Phase></Phases>"
            + "<Views><View id='1' name='3D' filter='standard' selected='true'/><View id='2' name='Plan' filter='standard'/></Views>";

        private static SidePanelViewModel PhasePanel()
        {
            var panel = new SidePanelViewModel();
            Initialize(panel);
            // RefreshAllCommand loads the phases from the model; until it runs, the filtered
            // collection is not filled.
            panel.RefreshAllCommand.Execute(null);
            return panel;
        }

        [Fact]
        public void PhaseVisualizerFiltersViewsBySelectedPhaseAndSetsItOnNewParts()
        {
            string folder = Open(Beam(1, "name='BEAM'"), Phases);
            var panel = PhasePanel();
            // After the refresh the list is ordered by number, 1, 2, 10. Phase 10's empty comment
            // leaves a trailing space.
            Assert.Equal(new[] { "1 Foundations north side", "2 Walls south", "10 Roof " }, panel.FilteredPhaseCollection.Select(p => p.PhaseNumber + " " + p.PhaseName + " " + p.PhaseComment1));

            panel.SearchCommand.Execute("south");
            panel.FilteredPhaseCollection.Single().IsSelected = true;
            panel.SelectionChangedCommand.Execute(null);

            // Selecting phase 2 writes a one-line assembly filter into the attributes folder.
            Assert.Equal("AssemblyFilterExpressions.Phase == 2 BOOLEAN_OR\n", File.ReadAllText(Path.Combine(folder, "attributes", "PhaseSummoner.VObjGrp")));
            var views = ViewHandler.GetAllViews();
            var filters = new List<string>();
            while (views.MoveNext())
            {
                filters.Add(views.Current.ViewFilter);
            }
            // Only the selected view 1 switches to the PhaseSummoner filter; view 2 keeps
            // "standard".
            Assert.Equal(new[] { "PhaseSummoner", "standard" }, filters);

            panel.ApplyOnNewParts = true;
            var beam = new Beam { Name = "NEW" };
            beam.Insert();
            // With ApplyOnNewParts set, an insert event gives the new beam the ticked phase, 2.
            Raise(panel, "ModelObjectChanged", new List<ChangeData> { new ChangeData(ChangeData.ChangeTypeEnum.OBJECT_INSERT, beam) });
            string phase = null;
            beam.GetReportProperty("PHASE", ref phase);
            Assert.Equal("2", phase);
        }

        [Fact]
        public void PhaseSearchMatchesEachWordAndFallsBackToAllPhases()
        {
            Open("", Phases);
            var panel = PhasePanel();

            panel.SearchFilter = "Wall 1";
            // The asserts require phases 1, 2 and 10 for the words "Wall" and "1".
            Assert.Equal(new[] { 1, 2, 10 }, panel.FilteredPhaseCollection.Select(p => p.PhaseNumber));
            panel.SearchFilter = "Walls south";
            // Phase 2 matches both words and is listed twice.
            Assert.Equal(new[] { 2, 2 }, panel.FilteredPhaseCollection.Select(p => p.PhaseNumber));
            panel.SearchFilter = "nothing";
            // When no phase matches, every phase is listed in file order, 10, 1, 2, not in the
            // sorted order.
            Assert.Equal(new[] { 10, 1, 2 }, panel.FilteredPhaseCollection.Select(p => p.PhaseNumber));
        }

        [Fact]
        public void PhaseVisualizerAppliesToAllViewsAndOnlyForOneTickedPhase()
        {
            string folder = Open(Beam(1, "name='BEAM'"), Phases);
            var panel = PhasePanel();
            // AllViews sends the filter to every view, not only the selected one.
            panel.AllViews = true;
            panel.ApplyOnNewParts = true;
            panel.FilteredPhaseCollection[0].IsSelected = true;
            panel.FilteredPhaseCollection[2].IsSelected = true;

            panel.SelectionChangedCommand.Execute(null);

            // The two ticked phases, 1 and 10, each give one OR line in the filter file.
            Assert.Equal("AssemblyFilterExpressions.Phase == 1 BOOLEAN_OR\nAssemblyFilterExpressions.Phase == 10 BOOLEAN_OR\n", File.ReadAllText(Path.Combine(folder, "attributes", "PhaseSummoner.VObjGrp")));
            var views = ViewHandler.GetAllViews();
            while (views.MoveNext())
            {
                Assert.Equal("PhaseSummoner", views.Current.ViewFilter);
            }
            // With more than one phase ticked, applying to new parts is reported as disabled.
            Assert.False(panel.ApplyOnNewPartsEnabled);
            var beam = new Model().SelectModelObject(new Tekla.Structures.Identifier(1));
            Raise(panel, "ModelObjectChanged", new List<ChangeData> { new ChangeData(ChangeData.ChangeTypeEnum.OBJECT_INSERT, beam) });
            string phase = null;
            beam.GetReportProperty("PHASE", ref phase);
            // The assert expects phase 1 on beam 1 after the insert event.
            Assert.Equal("1", phase);
        }
    }
}
