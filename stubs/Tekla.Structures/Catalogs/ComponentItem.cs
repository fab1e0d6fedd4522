// Stand-in for the Tekla Structures API: a component of the host's catalog, read from
// Catalogs/components.txt ("number type name" lines; the type is the host's number, 24 for a
// custom component and 27 for a custom detail; custom ones have the number -1).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Tekla.Structures.Catalogs
{
    public class ComponentItem
    {
        /// <summary>The host's component types; the catalog file gives them by number.</summary>
        public enum ComponentTypeEnum
        {
            UNKNOWN = 0,
        }

        private static List<ComponentItem> catalog;

        public string Name { get; private set; }

        public int Number { get; private set; }

        public ComponentTypeEnum Type { get; private set; }

        /// <summary>True when the catalog holds the component with this name and number; it is then read.</summary>
        public bool Select(string name, int number)
        {
            var item = Catalog.FirstOrDefault(c => c.Name == name && c.Number == number);
            if (item != null)
            {
                Name = item.Name;
                Number = item.Number;
                Type = item.Type;
            }
            return item != null;
        }

        internal static List<ComponentItem> Catalog
        {
            get
            {
                if (catalog == null)
                {
                    using (var reader = new StreamReader(typeof(ComponentItem).Assembly.GetManifestResourceStream("components.txt")))
                    {
                        catalog = reader.ReadToEnd().Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#"))
                            .Select(l => l.Split(new[] { ' ' }, 3))
                            .Select(f => new ComponentItem { Number = int.Parse(f[0]), Type = (ComponentTypeEnum)int.Parse(f[1]), Name = f[2] })
                            .ToList();
                    }
                }
                return catalog;
            }
        }
    }
}
