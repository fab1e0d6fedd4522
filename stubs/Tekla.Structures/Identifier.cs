// Stand-in for the Tekla Structures API: the identifier of a model object.
using System;

namespace Tekla.Structures
{
    public class Identifier
    {
        public int ID;
        public Guid GUID;

        public Identifier()
        {
        }

        public Identifier(int id)
        {
            ID = id;
        }

        public Identifier(Guid guid)
        {
            GUID = guid;
        }

        public bool IsValid()
        {
            return ID > 0 || GUID != Guid.Empty;
        }

        public override bool Equals(object obj)
        {
            var other = obj as Identifier;
            return other != null && other.ID == ID && (other.GUID == GUID || other.GUID == Guid.Empty || GUID == Guid.Empty);
        }

        public override int GetHashCode()
        {
            return ID;
        }

        public override string ToString()
        {
            return ID.ToString();
        }
    }
}
