/*
 * Drives a panel that lists model objects grouped by one chosen property, such as class, and shows
 * in the model views only the groups the user ticks. The chosen property comes from saved settings
 * at start-up and at each model load; switching it saves the choice and rebuilds the list.
 * RefreshAll fills _Parts and SelectCustom narrows it into FilteredParts by the search text.
 * Selecting rows writes a temporary filter file and points the views at it. Tekla events let the
 * single selected group's value be written onto newly inserted objects.
 */
using System.Linq;
using FenraVik;
using FenraVik.GenericViewer;
using Fusion;
using Tekla.Structures.Filtering;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;
using Tekla.Structures.TeklaStructuresInternal.Filtering;
using Controls = System.Windows.Controls;

namespace FenraVik.GenericViewer
{
    public class GenericPanelViewModel : ViewModel
    {
        /// <summary>
        /// SettingsStore saves an index into this list, so the order of entries decides which
        /// property a saved setting restores.
        /// </summary>
        private readonly System.Collections.Generic.List<GenericProperty> Properties = new System.Collections.Generic.List<GenericProperty>()
        {
            new MainMark(),
            new Assembly(),
            new MarkType(),
            new PhaseName(),
            new Subcontractor(),
            new ClassProperty(),
            new Supplier()
        };

        /// <summary>
        /// _Parts holds every row from the last refresh; FilteredParts is the subset shown for the
        /// current search text.
        /// </summary>
        private System.Collections.Generic.List<PartData> _Parts = new System.Collections.Generic.List<PartData>();
        private System.Collections.Generic.List<PartData> _FilteredParts = new System.Collections.Generic.List<PartData>();
        private GenericProperty CurrentProperty;
        private string _Header = string.Empty;
        private string _SearchFilter = string.Empty;

        private bool _ApplyOnNewParts;
        /// <summary>
        /// Set only while exactly one row is selected; new objects take their value from it.
        /// </summary>
        private PartData LastPartData;
        private Events events;
        private bool _ShowInAllViews;
        private Model model;
        private Controls.TabItem _GenericTabPage;

        public bool ApplyOnNewParts
        {
            get => _ApplyOnNewParts;
            set
            {
                _ApplyOnNewParts = value;
                RaisePropertyChanged(nameof(ApplyOnNewParts));
            }
        }

        public bool ApplyOnNewPartsEnabled
        {
            get => LastPartData != null;
            set
            {
                var a = value.ToString();
                RaisePropertyChanged(nameof(ApplyOnNewPartsEnabled));
            }
        }

        /// <summary>
        /// Builds fresh menu items on each read, one per property, each passing its PropertyId to
        /// SwitchPropertyCommand.
        /// </summary>
        public System.Collections.Generic.IList<Controls.MenuItem> ContextMenu
        {
            get => Properties.Select(x => new Controls.MenuItem()
            {
                Header = x.PropertyName,
                Command = SwitchPropertyCommand,
                CommandParameter = x.PropertyId
            }).ToList();
        }

        public System.Collections.Generic.List<PartData> FilteredParts
        {
            get => _FilteredParts;

            set
            {
                _FilteredParts = value;
                RaisePropertyChanged(nameof(FilteredParts));
            }
        }
        public Controls.TabItem GenericTabPage
        {
            get => _GenericTabPage;
            set
            {
                _GenericTabPage = value;
            }
        }

        public string Header
        {
            get => _Header;
            set
            {
                _Header = value;
                RaisePropertyChanged(nameof(Header));
            }
        }
        public System.Windows.Input.ICommand RefreshAllCommand { get; set; }

        public System.Windows.Input.ICommand SearchCommand { get; set; }
        /// <summary>
        /// Setting the search text re-filters the list straight away.
        /// </summary>
        public string SearchFilter { get => _SearchFilter; set { _SearchFilter = value; RaisePropertyChanged(nameof(SearchFilter)); SelectCustom(); } }
        public System.Windows.Input.ICommand SelectionChangedCommand { get; set; }
        public System.Windows.Input.ICommand ShowAllCommand { get; set; }
        /// <summary>
        /// ShowInAllViews and ShowInSelectedView share one field as opposites, so each setter
        /// raises change events for both.
        /// </summary>
        public bool ShowInAllViews
        {
            get => _ShowInAllViews;
            set
            {
                _ShowInAllViews = value;
                RaisePropertyChanged(nameof(ShowInAllViews));
                RaisePropertyChanged(nameof(ShowInSelectedView));
            }
        }

        public bool ShowInSelectedView
        {
            get => !_ShowInAllViews;
            set
            {
                _ShowInAllViews = !value;
                RaisePropertyChanged(nameof(ShowInAllViews));
                RaisePropertyChanged(nameof(ShowInSelectedView));
            }
        }

        public System.Windows.Input.ICommand SwitchPropertyCommand { get; set; }

        /// <summary>
        /// Sets the selected views' filter to a fixed name, clears every row's selection, then
        /// rebuilds the list; errors from the rebuild are shown in a dialog.
        /// </summary>
        public void ShowAll()
        {
            var views = ViewHandler.GetSelectedViews();
            views = ViewHandler.GetSelectedViews();

            if (views.Count > 0)
            {
                while (views.MoveNext())
                {
                    var view = views.Current;
                    view.ViewFilter = "ASSEMBLY_POSITION_";
                    view.Modify();
                }
            }

            foreach (var part in _Parts)
            {
                if (part.IsSelected)
                    part.IsSelected = false;
            }

            try
            {
                RefreshAll();
            }
            catch (System.Exception e)
            {
                Host.UI.ShowMessageDialog(e.ToString());
            }
        }

        /// <summary>
        /// The model connection and current property are set before the commands, and events are
        /// registered last, so no handler runs before the property it uses exists.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            model = new Model();
            InitializeDefaultProperty();
            RefreshAllCommand = new FenraVikViewModel.CommandHandler(RefreshAll, true);
            ShowAllCommand = new FenraVikViewModel.CommandHandler(ShowAll, true);
            SelectionChangedCommand = new FenraVikViewModel.CommandHandler(SelectionChanged, true); ;
            SearchCommand = new FenraVikViewModel.CommandHandler(SearchParts, true);
            SwitchPropertyCommand = new FenraVikViewModel.CommandHandler(SwitchProperty, true);

            events = new Events();
            events.ModelObjectChanged += new Events.ModelObjectChangedDelegate(ModelObjectChanged);
            events.ModelLoad += new Events.ModelLoadDelegate(events_ModelLoad);
            events.Register();
        }

        /// <summary>
        /// Falls back to the first property when the settings cannot be read or the saved index is
        /// out of range. The header gets the user attribute name in brackets when one is set, e.g.
        /// "Position [X]".
        /// </summary>
        private void InitializeDefaultProperty()
        {
            try
            {
                SettingsStore.ReadSettings(out int propertyIndex, out string userDefinedName);

                CurrentProperty = Properties[propertyIndex];
                CurrentProperty.Initialize(userDefinedName);
            }
            catch (System.Exception e)
            {
                CurrentProperty = Properties.First();
                CurrentProperty.Initialize(string.Empty);
                e.ToString();
            }

            var propName = CurrentProperty.UserAttributeName;

            Header = CurrentProperty.PropertyName + (!string.IsNullOrWhiteSpace(propName) ? $" [{propName}]" : string.Empty);
        }

        /// <summary>
        /// Enumerates all model objects and regroups them under the current property. LastPartData
        /// is cleared because the rows it pointed to are replaced.
        /// </summary>
        private void RefreshAll()
        {
            var selector = model.GetModelObjectSelector().GetAllObjects();

            // With SelectInstances off, object data is not loaded during enumeration;
            // ClassProperty.GetPropertyValue calls Select on each object itself.
            selector.SelectInstances = false;

            _Parts = CurrentProperty.GetParts(selector);

            LastPartData = null;

            SelectCustom();
            RaisePropertyChanged(nameof(ApplyOnNewPartsEnabled));
        }

        /// <summary>
        /// A blank search shows a copy of every row; otherwise each row is kept if the current
        /// property says it contains the search value.
        /// </summary>
        private void SelectCustom()
        {
            if (string.IsNullOrWhiteSpace(SearchFilter))
            {
                FilteredParts = new System.Collections.Generic.List<PartData>(_Parts);
                return;
            }

            FilteredParts = _Parts.Where(x =>
            CurrentProperty.ContainsValue(x, SearchFilter)).ToList();
        }

        /// <summary>
        /// Only FilteredParts is checked, so rows hidden by the search do not count as selected.
        /// </summary>
        private void SelectionChanged()
        {
            var selectedParts = FilteredParts.Where(x => x.IsSelected).ToList();

            LastPartData = selectedParts.Count == 1 ? FilteredParts.FirstOrDefault(x => x.IsSelected) : null;

            RaisePropertyChanged(nameof(ApplyOnNewPartsEnabled));

            // The filter is written as model folder/My_Filters/current, and the views are then set
            // to the filter named "current", the same name as the file.
            var filterPath = System.IO.Path.Combine(
                System.IO.Path.Combine(
                    model.GetInfo().ModelPath,
                    "My_Filters"),
                "current");

            // An empty selection produces a filter with no conditions.
            FilterExpressionGeneratorFactory.CreateGenerator().Generate(
                CurrentProperty.GetPropertyFilter(selectedParts), FilterExpressionFileType.OBJECT_GROUP_VIEW, filterPath);

            var views = ViewHandler.GetSelectedViews();

            if (ShowInAllViews)
            {
                views = ViewHandler.GetAllViews();
                if (views.Count > 0)
                {
                    while (views.MoveNext())
                    {
                        var view = views.Current;
                        view.ViewFilter = "current";
                        view.Modify();
                    }
                }
            }
            else
            {
                views = ViewHandler.GetSelectedViews();
                if (views.Count > 0)
                {
                    while (views.MoveNext())
                    {
                        var view = views.Current;
                        view.ViewFilter = "current";
                        view.Modify();
                    }
                }
            }

            // The filter file is removed once the views have been modified; a failed delete is
            // ignored.
            try
            {
                System.IO.File.Delete(filterPath);
            }
            catch (System.Exception e)
            {
                e.ToString();
            }
        }

        private void SearchParts(object e)
        {
            SearchFilter = (string)e;
        }

        /// <summary>
        /// A blank or non-string parameter leaves the current property unchanged; an unknown id
        /// falls back to the first property.
        /// </summary>
        private void SwitchProperty(object param)
        {
            SwitchProperty(param as string);
        }

        private void SwitchProperty(string propertyId)
        {
            if (!string.IsNullOrWhiteSpace(propertyId))
            {
                var property = Properties.FirstOrDefault(x => x.PropertyId == propertyId);

                if (property == null)
                {
                    property = Properties.First();
                }

                property.Initialize(string.Empty);

                // The choice is saved before the list is rebuilt, so the next start or model load
                // restores this property.
                SettingsStore.WriteSettings(Properties.IndexOf(property), property.UserAttributeName);
                CurrentProperty = property;

                Header = property.PropertyName + (!string.IsNullOrWhiteSpace(property.UserAttributeName) ? $" [{property.UserAttributeName}]" : string.Empty);
                RefreshAll();
            }
        }

        /// <summary>
        /// Only inserted objects are changed, and only while exactly one row is selected and
        /// ApplyOnNewParts is on.
        /// </summary>
        private void ModelObjectChanged(System.Collections.Generic.List<ChangeData> list)
        {
            if (LastPartData == null)
            {
                return;
            }

            if (!ApplyOnNewParts)
            {
                return;
            }

            foreach (var item in list.Where(x => x.Type == ChangeData.ChangeTypeEnum.OBJECT_INSERT))
            {
                CurrentProperty.UpdateOnChange(item.Object, LastPartData);
            }
        }

        /// <summary>
        /// Reloads the saved property for the newly opened model and empties the list;
        /// FilteredParts now refers to the same list object as _Parts.
        /// </summary>
        private void events_ModelLoad()
        {
            InitializeDefaultProperty();

            _Parts.Clear();
            FilteredParts = _Parts;
            RaisePropertyChanged(nameof(ApplyOnNewPartsEnabled));
        }
    }
}
