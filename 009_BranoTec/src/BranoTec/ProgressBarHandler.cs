/*
 * Tracks a progress bar and its label on the main form through one shared instance. SetParrentForm
 * must be called first: until then, every setter does nothing. Reset sets the minimum, maximum,
 * step and start value on the form and restarts the handler's own count. Each PerformStep adds the
 * step to that count, then shows the label with a percentage and steps the form's bar.
 */
using System;

namespace BranoTec
{
    public class ProgressBarHandler
    {
        /// <summary>
        /// Created lazily by GetInstance, so every caller shares the same form link and counters.
        /// </summary>
        private static ProgressBarHandler instance = null;
        private Form1 parrentForm = null;

        /// <summary>
        /// The handler's own progress count, kept as a double so the percentage in the label can be
        /// fractional. It moves only through Reset and PerformStep.
        /// </summary>
        private double current = 0;
        private double currentStep = 0;
        /// <summary>
        /// The divisor for the label percentage. It is updated only when a form is attached.
        /// </summary>
        private int maximalValue = 0;
        private string labelText;

        public static ProgressBarHandler GetInstance()
        {
            if (instance == null)
                instance = new ProgressBarHandler();
            return instance;
        }

        public void SetParrentForm(Form1 form)
        {
            this.parrentForm = form;
        }

        public void SetMaximalValue(int value)
        {
            if (null != this.parrentForm)
            {
                this.maximalValue = value;
                this.parrentForm.ProgressSetMax(value);
            }
        }

        public void SetMinimalValue(int value)
        {
            if (null != this.parrentForm)
            {
                this.parrentForm.ProgressSetMin(value);
            }
        }

        /// <summary>
        /// The order matters. The range and step are set before the value, and current is reset
        /// last so that the next PerformStep counts from minValue.
        /// </summary>
        public void Reset(int minValue, int maxValue, int step)
        {
            this.SetMinimalValue(minValue);
            this.SetMaximalValue(maxValue);
            this.SetStep(step);
            this.SetProgressValue(minValue);
            this.current = minValue;
        }

        public void Reset(int minValue, int maxValue, int step, string labelText)
        {
            this.SetMinimalValue(minValue);
            this.SetMaximalValue(maxValue);
            this.SetStep(step);
            this.SetProgressValue(minValue);
            this.SetLabelText(labelText);
            this.current = minValue;
        }

        /// <summary>
        /// Stores the translated text, which ComposeLabelText passes through GetText again on each
        /// step.
        /// </summary>
        public void SetLabelText(string labelText)
        {
            if (null != this.parrentForm)
            {
                this.labelText = this.parrentForm.CSLocalization.GetText(labelText);
                this.parrentForm.SetProgressBarLabel(this.labelText);
            }
        }

        /// <summary>
        /// Percentage = current / maximalValue * 100 in double arithmetic. For example, current 30
        /// and maximum 120 give "… (25.00%)". With a maximum of 0 the division does not throw, but
        /// the result is not a finite number.
        /// </summary>
        private string ComposeLabelText()
        {
            string labelText = parrentForm.CSLocalization.GetText(this.labelText);
            double curr = current / maximalValue * 100;

            return labelText + " (" + String.Format("{0:0.00}", curr) + "%)";
        }

        public void SetStep(int value)
        {
            if (null != this.parrentForm)
            {
                this.parrentForm.ProgressSetStep(value);
                this.currentStep = value;
            }
        }

        public void SetProgressValue(int value)
        {
            if (null != this.parrentForm)
            {
                this.parrentForm.ProgressSetProgress(value);
            }
        }

        /// <summary>
        /// The count is advanced before the label is built, so after the first step of 10 on a
        /// range of 0 to 100 the label already reads 10.00%.
        /// </summary>
        public void PerformStep()
        {
            if (null != this.parrentForm)
            {
                this.UpdateProgressBarCurrent();
                this.UpdateProgressBarLabelText(this.ComposeLabelText());

                this.parrentForm.PogressPerformStep();
            }
        }

        private void UpdateProgressBarLabelText(string _label)
        {
            this.parrentForm.SetProgressBarLabel(_label);
        }

        private void UpdateProgressBarCurrent()
        {
            this.current += this.currentStep;
        }
    }
}
