namespace CS_Installation
{
    /// <summary>
    /// Base of the installer's steps: Canceled tells whether the user cancelled in the window.
    /// </summary>
    public class Cancelable
    {
        private readonly MainForm mainForm;

        public Cancelable(MainForm mainForm)
        {
            this.mainForm = mainForm;
        }

        public bool Canceled { get { return mainForm.Canceled; } }
    }
}
