/// <summary>
/// Pairs a name with a Tekla Structures identifier, both set once in the constructor through
/// private setters, and adds a level that starts at 1 and that any caller can change later.
/// </summary>
internal class IdentifiedEntry {
    private string name;
    private Tekla.Structures.Identifier reference;
    private int level;

    public IdentifiedEntry(string entryName, Tekla.Structures.Identifier entryReference) {
        Level = 1;
        Name = entryName;
        Reference = entryReference;
    }

    public string Name {
        get {
            return name;
        }
        private set {
            name = value;
        }
    }

    public Tekla.Structures.Identifier Reference {
        get {
            return reference;
        }
        private set {
            reference = value;
        }
    }

    public int Level {
        get {
            return level;
        }
        // Any int is stored as given, zero and negative values included.
        set {
            level = value;
        }
    }
}
