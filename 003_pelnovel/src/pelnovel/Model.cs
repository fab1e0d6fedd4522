using System.Collections.Generic;
using Tekla.Structures.Catalogs;
using Tekla.Structures.Model;

namespace pelnovel
{
    public static class Model
    {
        /// <summary>
        /// Cuts the part with the cutter: the cutter is inserted, applied as a cut and deleted.
        /// </summary>
        public static void PartCut(Part part, Part cutter)
        {
            cutter.Insert();
            BooleanPart cut = new BooleanPart();
            cut.Father = part;
            cut.Type = BooleanPart.BooleanTypeEnum.BOOLEAN_CUT;
            cut.SetOperativePart(cutter);
            cut.Insert();
            cutter.Delete();
        }

        /// <summary>
        /// An inserted copy of the part.
        /// </summary>
        public static Part CopyPart(Part part)
        {
            Part copy = new Tekla.Structures.Model.Model().SelectModelObject(part.Identifier) as Part;
            copy.Insert();
            return copy;
        }

        /// <summary>
        /// The catalog value of each symbol of the profile, 0 where the catalog has none.
        /// </summary>
        public static List<double> GetProfileData(string profile, string[] symbols)
        {
            ProfileItem item = new LibraryProfileItem();
            if (!((LibraryProfileItem)item).Select(profile))
            {
                item = new ParametricProfileItem();
                ((ParametricProfileItem)item).Select(profile);
            }
            List<double> values = new List<double>();
            foreach (string symbol in symbols)
            {
                double value = 0;
                foreach (ProfileItemParameter parameter in item.aProfileItemParameters)
                {
                    if (parameter.Symbol == symbol)
                    {
                        value = parameter.Value;
                    }
                }
                values.Add(value);
            }
            return values;
        }
    }
}
