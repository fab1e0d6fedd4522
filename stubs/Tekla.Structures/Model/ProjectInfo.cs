// Stand-in for the Tekla Structures API: the project properties of the model, kept in model.xml as
//   <ProjectInfo number="2024-01"/>
namespace Tekla.Structures.Model
{
    public class ProjectInfo
    {
        internal ProjectInfo()
        {
            ProjectNumber = (string)ModelStore.Section("ProjectInfo").Attribute("number") ?? string.Empty;
        }

        public string ProjectNumber { get; set; }
    }
}
