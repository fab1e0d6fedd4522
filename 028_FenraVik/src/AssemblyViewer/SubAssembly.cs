/*
 * Tree node for the assembly viewer: a ViewerModelObject with a list of child nodes. The list
 * starts empty, so AddDirectoryItem can append without a null check.
 */
using System.Collections.Generic;

namespace FenraVik.AssemblyViewer
{
    public class SubAssembly : ViewerModelObject
    {
        private List<SubAssembly> items;

        public SubAssembly()
        {
            Items = new List<SubAssembly>();
        }

        public List<SubAssembly> Items
        {
            get { return items; }
            set { items = value; }
        }

        public void AddDirectoryItem(SubAssembly directoryItem)
        {
            Items.Add(directoryItem);
        }

        /// <summary>
        /// Returns the direct children of the node passed in; the list from each nested call is not
        /// kept, so deeper nodes are left out of the result.
        /// </summary>
        public List<ViewerModelObject> Traverse(SubAssembly subAssembly)
        {
            List<ViewerModelObject> list = new List<ViewerModelObject>();

            foreach (SubAssembly directoryItem in subAssembly.Items)
            {
                Traverse(directoryItem);
                list.Add(directoryItem);
            }

            return list;
        }
    }
}
