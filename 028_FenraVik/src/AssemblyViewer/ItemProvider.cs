/*
 * Builds a SubAssembly tree for one Tekla assembly: a root node for the assembly, nested nodes for
 * sub-assemblies at any depth, and leaf nodes for the main part and secondary parts under each
 * assembly node. Names, model objects and the POSITION_OBJECT and POS_ASSEMBLY_HIERARCHY report
 * values are copied when the nodes are built, so the tree is a snapshot. DirectoryItems and
 * SelectedItems read it through a holder node.
 */
using System.Collections.Generic;
using System.Linq;
using Tekla.Structures.Model;
using Part = Tekla.Structures.Model.Part;
using Tekla.Structures.Dialog;
using System.Windows;

namespace FenraVik.AssemblyViewer
{
    public class ItemProvider
    {
        /// <summary>
        /// Holder node named "Assembly" whose only child is the root node for the given assembly.
        /// </summary>
        private readonly SubAssembly subAssembly;

        /// <summary>
        /// Under the root node, sub-assemblies come first, then the main part, then the secondary
        /// parts. Only the root is created expanded and selected.
        /// </summary>
        public ItemProvider(Assembly assembly)
        {
            // -1 is the starting value passed by ref to the report lookup.
            int hierarchyLvl = -1;
            assembly.GetReportProperty("POS_ASSEMBLY_HIERARCHY", ref hierarchyLvl);

            var reportPosition = "";
            assembly.GetReportProperty("POSITION_OBJECT", ref reportPosition);

            SubAssembly parentNode = new SubAssembly()
            {
                Name = assembly.Name,
                Assembly = assembly,
                HierarchyLevel = hierarchyLvl,
                ObjectPos = reportPosition,
                IsExpanded = true,
                IsSelected = true
            };

            AddDirectoryItems(parentNode, assembly);

            // GetMainPart returns a ModelObject, so it is cast to Part to read its name and report
            // position.
            var mainPart = assembly.GetMainPart() as Part;

            var reportPosition2 = "";
            mainPart.GetReportProperty("POSITION_OBJECT", ref reportPosition2);

            // Main part nodes get HierarchyLevel 66 and secondary part nodes get 99, while
            // assembly nodes carry the report value instead.
            parentNode.AddDirectoryItem(
                new SubAssembly()
                {
                    ObjectPos = reportPosition2,
                    Part = mainPart,
                    HierarchyLevel = 66,
                    Name = mainPart.Name
                });

            var secondaries = assembly.GetSecondaries();

            foreach (Part part in secondaries)
            {
                var reportPosition3 = "";
                part.GetReportProperty("POSITION_OBJECT", ref reportPosition3);

                parentNode.AddDirectoryItem(
                    new SubAssembly()
                    {
                        ObjectPos = reportPosition3,
                        Part = part,
                        HierarchyLevel = 99,
                        Name = part.Name
                    });
            }

            this.subAssembly = new SubAssembly();
            this.subAssembly.Name = "Assembly";
            this.subAssembly.Items = new List<SubAssembly>() { parentNode };
        }

        /// <summary>
        /// Depth-first recursion over sub-assemblies. Each nested node gets its main part and
        /// secondary parts before its own sub-assemblies are added, so under nested nodes parts
        /// come before sub-assemblies, which is the reverse of the root's order.
        /// </summary>
        private void AddDirectoryItems(SubAssembly subAssembly, Assembly assembly)
        {
            SubAssembly parentNode = null;
            var subAssemblies = assembly.GetSubAssemblies();
            foreach (Assembly directoryItem in subAssemblies)
            {
                int value = -1;
                var result = directoryItem.GetReportProperty("POS_ASSEMBLY_HIERARCHY", ref value);
                var reportPosition = "";
                directoryItem.GetReportProperty("POSITION_OBJECT", ref reportPosition);

                parentNode = new SubAssembly()
                {
                    Name = directoryItem.Name,
                    Assembly = directoryItem,
                    HierarchyLevel = value,
                    ObjectPos = reportPosition
                };

                var mainPart = (directoryItem.GetMainPart() as Part);

                var reportPosition2 = "";
                mainPart.GetReportProperty("POSITION_OBJECT", ref reportPosition2);

                parentNode.AddDirectoryItem(
                new SubAssembly()
                {
                    ObjectPos = reportPosition2,
                    Part = mainPart,
                    HierarchyLevel = 66,
                    Name = mainPart.Name
                });

                foreach (Part part in directoryItem.GetSecondaries())
                {
                    var reportPosition3 = "";
                    part.GetReportProperty("POSITION_OBJECT", ref reportPosition3);

                    parentNode.AddDirectoryItem(
                        new SubAssembly()
                        {
                            ObjectPos = reportPosition3,
                            Part = part,
                            HierarchyLevel = 99,
                            Name = part.Name
                        });
                }

                subAssembly.AddDirectoryItem(parentNode);

                AddDirectoryItems(parentNode, directoryItem);
            }
        }

        /// <summary>
        /// Because Traverse returns only direct children, this list holds exactly one element: the
        /// root node for the assembly.
        /// </summary>
        public List<ViewerModelObject> DirectoryItems
        {
            get
            {
                return this.subAssembly.Traverse(this.subAssembly);
            }
        }

        /// <summary>
        /// Filters the holder's children; the root node is created with IsSelected true.
        /// </summary>
        public IEnumerable<SubAssembly> SelectedItems
        {
            get
            {
                return subAssembly.Items.Where(i => i.IsSelected == true);
            }
        }
    }
}
