/*
 * Listens for Tekla model selection changes and, when a single assembly is picked, builds a tree
 * of its sub-assemblies and parts through ItemProvider and exposes it as DirectoryItems for
 * binding. In the other direction, picking a tree node through SelectedItem selects that assembly
 * or part in the model and switches the three label texts between assembly and part wording. The
 * isSelectionChanged flag links the two directions: selecting in the model from the tree clears
 * it, so when that selection comes back through OnSelectionChange the tree is not rebuilt.
 * currentAssembly remembers the top-level assembly of the shown tree, and later picks are compared
 * with it by Identifier.ID.
 */
using Fusion;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Tekla.Structures.Dialog;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;
using Part = Tekla.Structures.Model.Part;
using Assembly = Tekla.Structures.Model.Assembly;
using ModelObjectSelector = Tekla.Structures.Model.UI.ModelObjectSelector;
using pelnovel.Loc;
using Localization = pelnovel.Loc.Localization;

namespace FenraVik.AssemblyViewer
{
    public class AssemblyViewerViewModel : ViewModel
    {
        /// <summary>
        /// Parent chain filled by GetAssemblyHierarchy, with the nearest parent first and the
        /// topmost ancestor last; OnSelectionChange clears it before each fill.
        /// </summary>
        private List<Assembly> assemblies = new List<Assembly>();
        private string assemblyLevel;
        private string assemblyName;
        private string assemblyPosition;
        /// <summary>
        /// Raised by one on every GetAssemblyHierarchy call and never reset here, so it keeps
        /// growing across selections.
        /// </summary>
        private int countAssemblies;
        private List<ViewerModelObject> selectedListDirectoryItemsBinding;
        /// <summary>
        /// Topmost assembly of the tree currently shown; later selections are compared with it by
        /// Identifier.ID.
        /// </summary>
        private Assembly currentAssembly;
        private string leftParenthesis;
        /// <summary>
        /// Starts true so the first assembly pick builds a tree; SelectInModel and
        /// GetHierarchyItems set it to false, and nothing in this class sets it back to true.
        /// </summary>
        private bool isSelectionChanged = true;
        private Events events;
        /// <summary>
        /// Topmost ancestor of the last picked assembly, or that assembly itself when it has no
        /// parent.
        /// </summary>
        private Assembly reportAssembly;
        private ViewerModelObject selectedItem;

        public AssemblyViewerViewModel()
        {
            // The handler is registered in the constructor, so selection events can arrive before
            // Initialize has set the label texts.
            this.RegisterEvent();
        }

        public string AssemblyLevel
        {
            get
            {
                return this.assemblyLevel;
            }
            set
            {
                this.SetValue(ref this.assemblyLevel, value, "AssemblyLevel");
            }
        }

        public string AssemblyName
        {
            get
            {
                return this.assemblyName;
            }
            set
            {
                this.SetValue(ref this.assemblyName, value, "AssemblyName");
            }
        }

        public string AssemblyPosition
        {
            get
            {
                return this.assemblyPosition;
            }
            set
            {
                this.SetValue(ref this.assemblyPosition, value, "AssemblyPosition");
            }
        }

        public int CountAssemblies
        {
            get
            {
                return this.countAssemblies;
            }
            set
            {
                this.SetValue(ref this.countAssemblies, value, "CountAssemblies");
            }
        }

        public List<ViewerModelObject> DirectoryItems
        {
            get
            {
                return this.selectedListDirectoryItemsBinding;
            }
            set
            {
                this.SetValue(ref this.selectedListDirectoryItemsBinding, value, "DirectoryItems");
            }
        }

        public string LeftParenthesis
        {
            get
            {
                return this.leftParenthesis;
            }
            set
            {
                this.SetValue(ref this.leftParenthesis, value, "LeftParenthesis");
            }
        }

        public ViewerModelObject SelectedItem
        {
            get
            {
                return this.selectedItem;
            }
            set
            {
                // The body runs only when SetValue reports a change, so assigning the node that is
                // already selected does not select it in the model again.
                if (this.SetValue(ref this.selectedItem, value, nameof(this.SelectedItem)))
                {
                    // ItemProvider gives each node either an Assembly or a Part; if both were set,
                    // the part branch runs last and its labels win.
                    if (selectedItem.Assembly != null)
                    {
                        var assembly = selectedItem.Assembly;
                        SelectInModel(assembly);

                        AssemblyName = Localization.GetText("Label_AssemblyObjectName");
                        AssemblyPosition = Localization.GetText("Label_AssemblyPosition");
                        AssemblyLevel = Localization.GetText("Label_AssemblyLevel");
                    }
                    if (selectedItem.Part != null)
                    {
                        SelectInModel(selectedItem.Part);
                        AssemblyName = Localization.GetText("Label_PartName");
                        AssemblyPosition = Localization.GetText("Label_PartPosition");
                        AssemblyLevel = Localization.GetText("Label_PartLevel");
                    }
                }
            }
        }

        /// <summary>
        /// Any failure, such as the help location failing to cast to string, is shown to the user
        /// as the full exception text instead of propagating.
        /// </summary>
        public void HelpRequested()
        {
            try
            {
                HelpViewer.DisplayHelpTopic((string)Application.Current.Resources["HelpFileLocation"]);
            }
            catch (System.Exception exception)
            {
                this.Host.UI.ShowMessageDialog(exception.ToString());
            }
        }

        /// <summary>
        /// Wraps the single object in an ArrayList because ModelObjectSelector.Select takes a list,
        /// then clears isSelectionChanged so the selection event this causes does not rebuild the
        /// tree.
        /// </summary>
        public void SelectInModel(ModelObject modelObject)
        {
            var modelObjectSelector = new ModelObjectSelector();
            var listToSelect = new System.Collections.ArrayList();

            listToSelect.Add(modelObject);

            modelObjectSelector.Select(listToSelect);
            isSelectionChanged = false;
        }

        /// <summary>
        /// Gives the labels their assembly wording before any node is picked; LeftParenthesis is
        /// only ever set to "(" here.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            AssemblyName = Localization.GetText("Label_AssemblyObjectName");
            AssemblyPosition = Localization.GetText("Label_AssemblyPosition");
            AssemblyLevel = Localization.GetText("Label_AssemblyLevel");
            LeftParenthesis = "(";
        }

        /// <summary>
        /// The handler is attached before Register is called, and the Events instance is kept in a
        /// field for the lifetime of the view model.
        /// </summary>
        private void RegisterEvent()
        {
            this.events = new Events();
            this.events.SelectionChange += new Events.SelectionChangeDelegate(this.OnSelectionChange);
            this.events.Register();
        }

        /// <summary>
        /// Recursive walk up the parent chain; the while loop always ends after one pass, so it
        /// acts as a guarded single step. For C inside B inside A, calling with C adds B, recurses
        /// with B and adds A, then stops at A, leaving [B, A] and raising CountAssemblies by 3.
        /// </summary>
        private void GetAssemblyHierarchy(Assembly selectedAssembly)
        {
            var assemblyIndex = this.CountAssemblies + 1;
            this.countAssemblies = assemblyIndex;

            while (true)
            {
                var potentialAssembly = selectedAssembly
                     .GetAssembly();

                var concreteAssembly = potentialAssembly;
                if (concreteAssembly == null)
                {
                    break;
                }

                assemblies.Add(concreteAssembly);

                GetAssemblyHierarchy(concreteAssembly);

                break;
            }
        }

        /// <summary>
        /// Assigning SelectedItem runs its setter, which selects the first node in the model and
        /// sets the labels; the flag is cleared again afterwards.
        /// </summary>
        private void GetHierarchyItems(Assembly assembly)
        {
            var itemProvider = new ItemProvider(assembly);

            var newItems = itemProvider.DirectoryItems;

            DirectoryItems = newItems;
            SelectedItem = DirectoryItems.FirstOrDefault();
            isSelectionChanged = false;
        }

        /// <summary>
        /// Reads the current model selection and reacts only to exactly one selected assembly;
        /// parts and other object types are ignored. A pick in an unrelated top-level assembly
        /// either reports an error or, when the pick is itself top-level, replaces the tree.
        /// </summary>
        private void OnSelectionChange()
        {
            try
            {
                var modelObjectEnumerator = new ModelObjectSelector().GetSelectedObjects();
                while (modelObjectEnumerator.MoveNext())
                {
                    // With two or more objects selected, the loop walks through all of them
                    // without acting.
                    if (modelObjectEnumerator.GetSize() < 2)
                    {
                        switch (modelObjectEnumerator.GetSize())
                        {
                            case 0:
                                DirectoryItems.Clear();
                                break;

                            default:
                                // The cast gives null for anything that is not an assembly, so
                                // parts picked in the model leave the tree unchanged.
                                var assembly = modelObjectEnumerator.Current
                                    as Assembly;
                                if (assembly != null)
                                {
                                    // Only when the flag is still set is the tree rebuilt for the
                                    // picked assembly; the loop then climbs GetAssembly until it
                                    // returns null to find the topmost assembly.
                                    if (isSelectionChanged)
                                    {
                                        GetHierarchyItems(assembly);
                                        var topAssembly = assembly;
                                        var parentAssembly = topAssembly.GetAssembly();
                                        while (parentAssembly != null)
                                        {
                                            topAssembly = parentAssembly;
                                            parentAssembly = topAssembly.GetAssembly();
                                        }
                                        currentAssembly = topAssembly;
                                    }

                                    this.assemblies.Clear();
                                    GetAssemblyHierarchy(assembly);

                                    // The picked assembly has parents, so its topmost ancestor is
                                    // compared with the shown tree; on a mismatch only the message
                                    // dialog appears and the tree is left as it was.
                                    if (this.assemblies.Count > 0)
                                    {
                                        reportAssembly = this.assemblies[this.assemblies.Count - 1];

                                        if (currentAssembly.Identifier.ID == reportAssembly.Identifier.ID)
                                        {
                                            break;
                                        }

                                        Host.UI.ShowMessageDialog(Localization.GetText("Dialog_WrongAssembleMessage"));
                                        break;
                                    }
                                    // No parent was found, so the pick is itself top-level; the
                                    // tree is rebuilt only when it differs from the one shown.
                                    reportAssembly = assembly;

                                    if (currentAssembly.Identifier.ID != reportAssembly.Identifier.ID)
                                    {
                                        GetHierarchyItems(reportAssembly);
                                        currentAssembly = reportAssembly;
                                    }
                                }
                                break;
                        }
                        // Leaves the while loop after the first selected object has been handled.
                        break;
                    }
                }
            }
            catch (System.Exception exception)
            {
                // Any exception from the model calls is shown as text in a dialog instead of
                // escaping the event handler.
                Host.UI.ShowMessageDialog(exception.ToString());
            }
        }
    }
}
