// Stand-in for the Tekla Structures API: profile catalog items. Library profiles come from
// Catalogs/profiles.txt, parametric ones are read from the profile text.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Tekla.Structures.Model;

namespace Tekla.Structures.Catalogs
{
    public class ProfileItemParameter
    {
        public string Symbol { get; set; }

        public double Value { get; set; }
    }

    public abstract class ProfileItem
    {
        public ArrayList aProfileItemParameters { get; private set; } = new ArrayList();

        internal bool Fill(Dictionary<string, double> values)
        {
            aProfileItemParameters = new ArrayList(values == null ? new List<ProfileItemParameter>()
                : values.Select(v => new ProfileItemParameter { Symbol = v.Key, Value = v.Value }).ToList());
            return values != null;
        }
    }

    public class LibraryProfileItem : ProfileItem
    {
        public bool Select(string name)
        {
            KeyValuePair<string, Dictionary<string, double>> entry;
            return Fill(ProfileShape.Catalog.TryGetValue(name ?? string.Empty, out entry) ? entry.Value : null);
        }
    }

    public class ParametricProfileItem : ProfileItem
    {
        public bool Select(string name)
        {
            return !ProfileShape.Catalog.ContainsKey(name ?? string.Empty) && Fill(ProfileShape.Parameters(name ?? string.Empty));
        }
    }
}
