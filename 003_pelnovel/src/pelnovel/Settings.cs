namespace pelnovel
{
    /// <summary>
    /// The settings file of a program, under the given folder.
    /// </summary>
    internal class Settings
    {
        private readonly string path;
        private string fileName;

        public Settings(string path)
        {
            this.path = path;
        }

        public string FileName
        {
            set { fileName = value; }
        }
    }
}
