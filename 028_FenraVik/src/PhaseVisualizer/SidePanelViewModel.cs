/*
 * Drives a side panel that lists the model's phases, lets the user search and check them, and
 * shows only the checked phases in model views. LoadPhases copies the phases from the Tekla model
 * into OriginalPhaseCollection, and SearchFilter derives FilteredPhaseCollection from that list.
 * The checked items of the filtered list drive ShowSelectedPhase, which writes a view filter file
 * and applies it. Commands created in Initialize route UI actions to these methods. Model events
 * keep the state in step: inserted objects can be moved to the single selected phase, and
 * unloading the model clears both lists.
 */
using Fusion;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using Tekla.Structures.Filtering;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;
using Tekla.Structures.TeklaStructuresInternal.Filtering;

namespace FenraVik.PhaseVisualizer
{
    public class SidePanelViewModel : ViewModel
    {
        /// <summary>
        /// Backs both AllViews and SelectedView, which are each other's inverse, so exactly one of
        /// them is true; each setter also notifies the other property.
        /// </summary>
        private bool allViews;
        private bool applyOnNewParts;
        private List<MyPhase> filteredPhaseCollection;
        private Events modelEvents;
        private List<MyPhase> originalPhaseCollection;
        private string searchFilter;
        private MyPhase selectedPhase;
        private Model teklaModel;

        public bool AllViews
        {
            get => allViews;
            set
            {
                SetValue(ref allViews, value);
                RaisePropertyChanged(nameof(SelectedView));
            }
        }

        public bool ApplyOnNewParts
        {
            get => applyOnNewParts;
            set
            {
                applyOnNewParts = value;
                RaisePropertyChanged(nameof(ApplyOnNewPartsEnabled));
            }
        }

        public bool ApplyOnNewPartsEnabled
        {
            // True only while SelectedPhase is set, which ShowSelectedPhase does when exactly one
            // phase is checked; the setter ignores its value and only raises the notification.
            get => SelectedPhase != null;
            set
            {
                value.ToString();
                RaisePropertyChanged(nameof(ApplyOnNewPartsEnabled));
            }
        }

        public List<MyPhase> FilteredPhaseCollection
        {
            get => filteredPhaseCollection;
            set => SetValue(ref filteredPhaseCollection, value);
        }

        public List<MyPhase> OriginalPhaseCollection
        {
            get => originalPhaseCollection;
            set => SetValue(ref originalPhaseCollection, value);
        }

        public System.Windows.Input.ICommand RefreshAllCommand { get; set; }

        public System.Windows.Input.ICommand SearchCommand { get; set; }

        public string SearchFilter
        {
            get => searchFilter;
            set
            {
                // The list is recomputed only when the text actually changes.
                if (SetValue(ref searchFilter, value))
                {
                    var list = new List<MyPhase>();
                    // Tokens are split on single spaces and empty ones are skipped, so "3  beam"
                    // gives "3" and "beam". Each token adds every phase whose name, number or
                    // comment contains it, with case-sensitive matching, and a phase matched by
                    // two tokens is added twice.
                    foreach (var filter in searchFilter.Split(' ').Where(e => !string.IsNullOrEmpty(e)))
                    {
                        foreach (var item in OriginalPhaseCollection.Where(e =>
                        {
                            if (e.PhaseName.Contains(filter))
                                return true;
                            if (e.PhaseNumber.ToString().Contains(filter))
                                return true;
                            return e.PhaseComment1.Contains(filter) ? true : false;
                        }).ToList())
                            list.Add(item);
                    }

                    // No match, or a blank filter, falls back to the whole original list in model
                    // order; otherwise the matches are sorted by phase number.
                    if (list.Count() == 0)
                        FilteredPhaseCollection = OriginalPhaseCollection;
                    else
                        FilteredPhaseCollection = list.OrderBy(e => e.PhaseNumber).ToList();
                }
            }
        }

        public MyPhase SelectedPhase
        {
            get => selectedPhase;
            set => SetValue(ref selectedPhase, value);
        }

        /// <summary>
        /// Only checked phases in the filtered list count, so phases hidden by the search are
        /// ignored; the query is evaluated afresh on each use.
        /// </summary>
        public IEnumerable<MyPhase> SelectedPhases => FilteredPhaseCollection.Where(e => e.IsSelected);

        public bool SelectedView
        {
            get => !allViews;
            set
            {
                SetValue(ref allViews, !value);
                RaisePropertyChanged(nameof(AllViews));
            }
        }

        public System.Windows.Input.ICommand SelectionChangedCommand { get; set; }

        public System.Windows.Input.ICommand ShowAllCommand { get; set; }

        /// <summary>
        /// Replaces the original list with new MyPhase objects, so earlier check marks are lost. It
        /// also clears SelectedPhase, which is why ApplyOnNewPartsEnabled is re-raised at the end.
        /// </summary>
        public void LoadPhases()
        {
            OriginalPhaseCollection = new List<MyPhase>();
            PhaseCollection phases = teklaModel.GetPhases();
            SelectedPhase = null;
            if (phases != null)
            {
                foreach (Phase phase in phases)
                {
                    MyPhase myPhase = new MyPhase()
                    {
                        PhaseName = phase.PhaseName,
                        PhaseNumber = phase.PhaseNumber
                    };
                    string data1 = string.Empty;
                    phase.GetUserProperty("COMMENT_1", ref data1);
                    string data2 = string.Empty;
                    phase.GetUserProperty("DESIGNER", ref data2);
                    string data3 = string.Empty;
                    phase.GetUserProperty("DESIGN_DATE", ref data3);
                    // COMMENT_1 is the only user property kept on the item, and it is one of the
                    // fields SearchFilter matches.
                    myPhase.PhaseComment1 = data1;
                    OriginalPhaseCollection.Add(myPhase);
                }
            }

            // The shown list is sorted by phase number and ignores any search text still held in
            // SearchFilter.
            FilteredPhaseCollection = OriginalPhaseCollection.OrderBy(e => e.PhaseNumber).ToList();
            RaisePropertyChanged(nameof(ApplyOnNewPartsEnabled));
        }

        [CommandHandler]
        public void RefreshPhases(object parameter)
        {
            // Any failure while reading phases is shown to the user in a dialog with the full
            // exception text instead of propagating.
            try
            {
                LoadPhases();
            }
            catch (Exception ex)
            {
                Host.UI.ShowMessageDialog(ex.ToString(), null);
            }
        }

        /// <summary>
        /// Resets the selected views to the show_all filter, unchecks the checked phases and
        /// reloads the list; unlike ShowSelectedPhase, it ignores AllViews.
        /// </summary>
        public void ShowAll(object parameter)
        {
            ModelViewEnumerator selectedViews = ViewHandler.GetSelectedViews();
            selectedViews = ViewHandler.GetSelectedViews();
            if (selectedViews.Count > 0)
                while (selectedViews.MoveNext())
                {
                    View current = selectedViews.Current;
                    current.ViewFilter = "show_all";
                    current.Modify();
                }

            foreach (MyPhase selectedPhase in SelectedPhases)
            {
                if (selectedPhase.IsSelected)
                    selectedPhase.IsSelected = false;
            }

            try
            {
                LoadPhases();
            }
            catch (Exception ex)
            {
                Host.UI.ShowMessageDialog(ex.ToString(), null);
            }
        }

        public void ShowSelectedPhase()
        {
            BinaryFilterExpressionCollection expressionCollection = new BinaryFilterExpressionCollection();
            // SelectedPhase is set only when exactly one phase is checked; with phases 2 and 5
            // checked it becomes null, and ApplyOnNewPartsEnabled turns false.
            MyPhase myPhase = SelectedPhases.Count() == 1 ? SelectedPhases.FirstOrDefault() : null;
            SelectedPhase = myPhase;
            RaisePropertyChanged(nameof(ApplyOnNewPartsEnabled));
            // Each checked phase adds a "phase equals number" condition joined with OR, so
            // checking phases 2 and 5 gives a filter that matches assemblies in either phase.
            foreach (MyPhase selectedPhase in SelectedPhases)
            {
                Tekla.Structures.Filtering.BinaryFilterExpression filterExpression =
                    new Tekla.Structures.Filtering.BinaryFilterExpression(
                        (StringFilterExpression)new Tekla.Structures.Filtering.Categories.AssemblyFilterExpressions.
                            Phase(), Tekla.Structures.Filtering.StringOperatorType.IS_EQUAL,
                        (StringFilterExpression)new Tekla.Structures.Filtering.StringConstantFilterExpression(
                            selectedPhase.PhaseNumber.ToString()));
                expressionCollection.Add(new BinaryFilterExpressionItem(
                    (Tekla.Structures.Filtering.FilterExpression)filterExpression,
                    Tekla.Structures.Filtering.BinaryFilterOperatorType.BOOLEAN_OR));
            }

            // The expressions are saved as an object group view filter named PhaseSummoner in the
            // model's attributes folder, and the views below refer to it by that name.
            string path1 = Path.Combine(teklaModel.GetInfo().ModelPath, "attributes");
            string path2 = Path.Combine(path1, "PhaseSummoner");
            FilterExpressionGeneratorFactory.CreateGenerator().Generate((FilterExpression)expressionCollection,
                FilterExpressionFileType.OBJECT_GROUP_VIEW, path2);
            ModelViewEnumerator selectedViews = ViewHandler.GetSelectedViews();
            // SelectedView and AllViews are inverses, so exactly one of these two branches runs.
            if (SelectedView)
            {
                selectedViews = ViewHandler.GetSelectedViews();
                if (selectedViews.Count > 0)
                    while (selectedViews.MoveNext())
                    {
                        View current = selectedViews.Current;
                        current.ViewFilter = "PhaseSummoner";
                        current.Modify();
                    }
            }

            if (AllViews)
            {
                // Every model view gets the PhaseSummoner filter, not only the selected ones.
                for (selectedViews = ViewHandler.GetAllViews(); selectedViews.Count > 0 && selectedViews.MoveNext();)
                {
                    View current = selectedViews.Current;
                    current.ViewFilter = "PhaseSummoner";
                    current.Modify();
                }
            }
        }

        /// <summary>
        /// The commands are created and SelectedView is set before base.Initialize runs. The model
        /// event handlers are registered last, once both lists exist.
        /// </summary>
        protected override void Initialize()
        {
            teklaModel = new Model();
            RefreshAllCommand = new FenraVikViewModel.CommandHandler(() => RefreshPhases(null), true);
            ShowAllCommand = new FenraVikViewModel.CommandHandler(() => ShowAll(null), true);
            SelectionChangedCommand = new FenraVikViewModel.CommandHandler(() => ShowSelectedPhase(), true);
            SearchCommand = new FenraVikViewModel.CommandHandler(e => SearchFilter = (string)e, true);
            // Starts in selected-views mode, which makes AllViews false.
            SelectedView = true;
            base.Initialize();

            OriginalPhaseCollection = new List<MyPhase>();
            FilteredPhaseCollection = new List<MyPhase>();

            modelEvents = new Events();
            modelEvents.ModelObjectChanged += UpdatePhaseOnNewObjects;
            modelEvents.ModelUnloading += ModelEvents_ModelUnloading;
            modelEvents.Register();
        }

        /// <summary>
        /// Moves each newly inserted object to the selected phase. This happens only when
        /// ApplyOnNewParts is on and exactly one phase is selected; modified or deleted objects are
        /// left alone.
        /// </summary>
        private void UpdatePhaseOnNewObjects(List<ChangeData> data)
        {
            // Read once so that every insert in this batch gets the same phase.
            var selectedPhase = SelectedPhase;
            if (ApplyOnNewParts && selectedPhase != null)
            {
                foreach (var d in data.Where(e => e.Type == ChangeData.ChangeTypeEnum.OBJECT_INSERT))
                {
                    Phase phase = new Phase(selectedPhase.PhaseNumber);
                    // Select loads the phase with that number from the model before it is assigned
                    // to the object.
                    phase.Select();
                    d.Object.SetPhase(phase);
                }
            }
        }

        /// <summary>
        /// After an unload both lists point to the same empty list and no phase is selected, so
        /// applying to new parts stays disabled until phases are loaded again.
        /// </summary>
        private void ModelEvents_ModelUnloading()
        {
            SelectedPhase = null;
            OriginalPhaseCollection = new List<MyPhase>();
            FilteredPhaseCollection = OriginalPhaseCollection;

            RaisePropertyChanged(nameof(ApplyOnNewPartsEnabled));
        }
    }
}
