using Fusion;

namespace FenraVik.PhaseVisualizer
{
    /// <summary>
    /// One phase of the list: number, name and the COMMENT_1 attribute, ticked by the user.
    /// </summary>
    public class MyPhase : ViewModel
    {
        private bool _isSelected;

        public string PhaseName { get; set; }

        public int PhaseNumber { get; set; }

        public string PhaseComment1 { get; set; }

        public bool IsSelected
        {
            get => _isSelected;
            set => SetValue(ref _isSelected, value);
        }
    }
}
