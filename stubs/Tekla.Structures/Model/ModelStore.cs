// Stand-in for the Tekla Structures host: the open model lives in <TEKLA_MODEL>/model.xml. Objects
// are stored in global coordinates; the selection, the queue of picks and the drawings are kept
// beside them. Loaded once per process, written back by Model.CommitChanges.
//
// <Model>
//   <Objects>
//     <Beam id="1" name="BEAM" profile="HEA200" material="S235JR" class="3">
//       <Point x="0" y="0" z="0"/><Point x="6000" y="0" z="0"/>
//       <Position plane="MIDDLE" rotation="FRONT" depth="BEHIND"/>
//       <Uda name="COMMENT" value="text"/>
//     </Beam>
//     <ContourPlate id="2" profile="PL20"><Point .../>...</ContourPlate>
//   </Objects>
//   <Selection><Object id="1"/></Selection>
//   <Picks><Object id="1"/><Point x="0" y="0" z="0"/><Points><Point .../></Points><Objects>...</Objects></Picks>
//   <Drawings>...</Drawings>
//   <Filters><Filter name="F" names="BEAM COLUMN" classes="3 4"/></Filters>   (selection filters by name)
// </Model>
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Tekla.Structures.Model
{
    public static class ModelStore
    {
        private static XDocument document;
        private static string folder;

        /// <summary>Ids of the objects inserted, modified and deleted since the model was loaded.</summary>
        public static readonly List<int> Inserted = new List<int>();
        public static readonly List<int> Modified = new List<int>();
        public static readonly List<int> Deleted = new List<int>();

        /// <summary>The object type of each changed id, as it was when the change was made.</summary>
        public static readonly Dictionary<int, string> Types = new Dictionary<int, string>();

        public static string Folder
        {
            get
            {
                Load();
                return folder;
            }
        }

        public static bool IsOpen
        {
            get { return Folder != null && Directory.Exists(Folder); }
        }

        internal static XElement Root
        {
            get
            {
                Load();
                return document.Root;
            }
        }

        internal static XElement Objects
        {
            get { return Section("Objects"); }
        }

        internal static XElement Section(string name)
        {
            var section = Root.Element(name);
            if (section == null)
            {
                section = new XElement(name);
                Root.Add(section);
            }
            return section;
        }

        /// <summary>Reads the model of the folder named by TEKLA_MODEL, once per process.</summary>
        public static void Load()
        {
            if (document != null)
            {
                return;
            }
            folder = Environment.GetEnvironmentVariable("TEKLA_MODEL");
            string file = folder == null ? null : Path.Combine(folder, "model.xml");
            document = file != null && File.Exists(file) ? XDocument.Load(file) : new XDocument(new XElement("Model"));
            Inserted.Clear();
            Modified.Clear();
            Deleted.Clear();
            Types.Clear();
        }

        /// <summary>Drops the loaded model so the next use reads the folder again.</summary>
        public static void Reset()
        {
            document = null;
            WorkPlaneHandler.Current = new TransformationPlane();
        }

        public static void Save()
        {
            if (IsOpen)
            {
                document.Save(Path.Combine(Folder, "model.xml"));
            }
        }

        /// <summary>The object's element; the operative part of a cut is found inside its boolean.</summary>
        internal static XElement Find(int id)
        {
            return Objects.Elements().FirstOrDefault(e => (int?)e.Attribute("id") == id)
                ?? Objects.Elements("BooleanPart").Elements().FirstOrDefault(e => (int?)e.Attribute("id") == id);
        }

        internal static int NewId()
        {
            // An id deleted in this session is not given again, as in the host.
            int max = Deleted.Count > 0 ? Deleted.Max() : 0;
            foreach (var element in Root.Descendants())
            {
                int id;
                var attribute = element.Attribute("id");
                if (attribute != null && int.TryParse(attribute.Value, out id))
                {
                    max = Math.Max(max, id);
                }
            }
            return max + 1;
        }

        /// <summary>Takes the next answer from the pick queue; an empty queue is an interrupt.</summary>
        internal static XElement TakePick(string kind)
        {
            var next = Section("Picks").Elements().FirstOrDefault();
            if (next == null || next.Name.LocalName != kind)
            {
                throw new ApplicationException("User interrupt");
            }
            next.Remove();
            return next;
        }

        internal static double Number(XElement element, string name, double defaultValue = 0.0)
        {
            var attribute = element.Attribute(name);
            return attribute == null ? defaultValue : double.Parse(attribute.Value, CultureInfo.InvariantCulture);
        }

        internal static string Text(double value)
        {
            return value.ToString("R", CultureInfo.InvariantCulture);
        }
    }
}
