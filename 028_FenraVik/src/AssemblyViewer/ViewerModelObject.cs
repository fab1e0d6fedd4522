/*
 * Data holder for one tree node, carrying either a Tekla assembly or a part along with display
 * values read from model reports. The setters store straight into fields without going through
 * SetValue, and ItemProvider fills the values in when each node is built.
 */
using Assembly = Tekla.Structures.Model.Assembly;
using Part = Tekla.Structures.Model.Part;

namespace FenraVik.AssemblyViewer
{
    public class ViewerModelObject : Fusion.ViewModel
    {
        /// <summary>
        /// Null on part nodes; the Part property is null on assembly nodes, and
        /// AssemblyViewerViewModel.SelectedItem checks which one is set.
        /// </summary>
        private Assembly assembly;
        private int hierarchyLvl;
        private bool isExpanded;
        private bool isSelected;
        private int mainPart;
        private string name;
        private string objectPos;
        private Part part;

        public Assembly Assembly
        {
            get
            {
                return assembly;
            }
            set
            {
                assembly = value;
            }
        }

        /// <summary>
        /// Holds the POS_ASSEMBLY_HIERARCHY report value on assembly nodes, 66 on main part nodes
        /// and 99 on secondary part nodes, as ItemProvider assigns them.
        /// </summary>
        public int HierarchyLevel
        {
            get
            {
                return hierarchyLvl;
            }
            set
            {
                hierarchyLvl = value;
            }
        }

        /// <summary>
        /// ItemProvider sets this and IsSelected to true only on the root node.
        /// </summary>
        public bool IsExpanded
        {
            get
            {
                return isExpanded;
            }
            set
            {
                isExpanded = value;
            }
        }

        public bool IsSelected
        {
            get
            {
                return isSelected;
            }
            set
            {
                isSelected = value;
            }
        }

        public int MainPart
        {
            get
            {
                return mainPart;
            }
            set
            {
                mainPart = value;
            }
        }

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        /// <summary>
        /// Holds the POSITION_OBJECT report value of the assembly or part.
        /// </summary>
        public string ObjectPos
        {
            get
            {
                return objectPos;
            }
            set
            {
                objectPos = value;
            }
        }

        public Part Part
        {
            get
            {
                return part;
            }
            set
            {
                part = value;
            }
        }
    }
}
