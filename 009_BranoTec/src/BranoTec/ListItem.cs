/*
 * Describes one report column that the user can place in the left list (available) or the right
 * list (chosen). Each column keeps its type, its stored and translated names, a position in each
 * list, flags for selection, user definition and sort direction, and GetAllValues serialises these
 * into a semicolon-separated string. The string constructor reads that format back. Built-in
 * columns get their names from the static name table, and user-defined columns carry their own
 * name in the string. CompareTo orders items within whichever list the item belongs to.
 */
using System;

namespace BranoTec
{
    public class ListItem : IComparable
    {
        /// <summary>
        /// The constructor that parses a stored string indexes this table by (int)ItemType. Entry n
        /// must therefore be the key for enum member n, and both hold 37 entries in the same order.
        /// The last key differs from the last enum member's name.
        /// </summary>
        public static String[] ListBoxAlblItems = {"PROFILE",
                                            "PART_POS",
                                            "ASS_POS",
                                            "AMOUNT",
                                            "LENGTH_NETTO",
                                            "LENGTH_NETTO_SUM",
                                            "LENGTH_GROSS",
                                            "LENGTH_GROSS_SUM",
                                            "SURFACE",
                                            "SURFACE_SUM",
                                            "WEIGHT",
                                            "WEIGHT_SUM",
                                            "MATERIAL",
                                            "FINISH",
                                            "CROSS_SECTION_IMAGES",
                                            "HAS_HOLES",
                                            "HAS_CUTS",
                                            "FACE_AREA_NETTO",
                                            "FACE_AREA_NETTO_SUM",
                                            "FACE_AREA_GROSS",
                                            "FACE_AREA_GROSS_SUM",
                                            "VOLUME",
                                            "VOLUME_SUM",
                                            "NAME",
                                            "CLASS_ATTR",
                                            "ANGLES",
                                            "USER_DEFINED",
                                            "PART_PHASE",
                                            "VIEW_TOP_START",
                                            "VIEW_TOP_END",
                                            "VIEW_FRONT_START",
                                            "VIEW_FRONT_END",
                                            "VIEW_BOTTOM_START",
                                            "VIEW_BOTTOM_END",
                                            "VIEW_BACK_START",
                                            "VIEW_BACK_END",
                                            "LTSMPROP_SORTITEMS_DEFAULT"};

        /// <summary>
        /// Member order must match ListBoxAlblItems. Inserting or reordering a member without
        /// changing the table gives columns the wrong names.
        /// </summary>
        public enum ItemType
        {
            PROFILE,
            PART_POS,
            ASS_POS,
            AMOUNT,
            LENGTH_NETTO,
            LENGTH_NETTO_SUM,
            LENGTH_GROSS,
            LENGTH_GROSS_SUM,
            SURFACE,
            SURFACE_SUM,
            WEIGHT,
            WEIGHT_SUM,
            MATERIAL,
            FINISH,
            CROSS_SECTION_IMAGES,
            HAS_HOLES,
            HAS_CUTS,
            FACE_AREA_NETTO,
            FACE_AREA_NETTO_SUM,
            FACE_AREA_GROSS,
            FACE_AREA_GROSS_SUM,
            VOLUME,
            VOLUME_SUM,
            NAME,
            CLASS_ATTR,
            ANGLES,
            USER_DEFINED,
            PART_PHASE,
            VIEW_TOP_START,
            VIEW_TOP_END,
            VIEW_FRONT_START,
            VIEW_FRONT_END,
            VIEW_BOTTOM_START,
            VIEW_BOTTOM_END,
            VIEW_BACK_START,
            VIEW_BACK_END,
            DEFAULT_SORT_ITEM
        };

        public enum DimensionViewType
        {
            BOTTOM_AND_FRONT = 0,
            FRONT,
            BOTTOM
        };

        /// <summary>
        /// Which column this is. For built-in columns it also selects the name key in
        /// ListBoxAlblItems.
        /// </summary>
        public ItemType type { get; set; }
        public String name { get; set; }
        public String translatedName { get; set; }
        /// <summary>
        /// Zero-based slot in the left list. It is read and written as exactly two digits.
        /// </summary>
        public int leftPosition { get; set; } 
        public int rightPosition { get; set; }
        /// <summary>
        /// True when the item sits in the right (chosen) list. CompareTo uses this flag to pick
        /// which position to compare.
        /// </summary>
        public bool selected { get; set; }
        public bool userDefined { get; set; }
        public bool ascending { get;  set; }

        /// <summary>
        /// The rightSide argument is stored in selected. The ascending flag is not set here and
        /// stays false.
        /// </summary>
        public ListItem(ItemType type, String name, String translatedName, int leftPosition, int rightPosition, bool rightSide, bool userDefined)
        {
            this.type = type;
            this.name = name;
            this.translatedName = translatedName;
            this.leftPosition = leftPosition;
            this.rightPosition = rightPosition;
            this.selected = rightSide;
            this.userDefined = userDefined;
        }

        /// <summary>
        /// Copies every field, ascending included, so the copy compares Equal to the source.
        /// </summary>
        public ListItem(ListItem item)
        {
            this.type = item.type;
            this.name = item.name;
            this.translatedName = item.translatedName;
            this.leftPosition = item.leftPosition;
            this.rightPosition = item.rightPosition;
            this.selected = item.selected;
            this.userDefined = item.userDefined;
            this.ascending = item.ascending;
        }

        /// <summary>
        /// Used for sort entries. Name, translatedName and positions stay null or zero, so ToString
        /// returns null for these items.
        /// </summary>
        public ListItem(ItemType type, bool ascending)
        {
            this.type = type;
            this.ascending = ascending;
        }

        /// <summary>
        /// Parses the format that GetAllValues writes. Example: "F;T;03;12;MyAttr;" gives selected
        /// false, userDefined true, leftPosition 3, rightPosition 12 and name "MyAttr". For a null
        /// or empty string, only the type is set.
        /// </summary>
        public ListItem(ItemType type, String itemString, Form1 parent)
        {
            this.type = type;

            if (!string.IsNullOrEmpty(itemString))
            {
                // The fixed offsets assume both positions were written as two digits (0 to 99), at
                // characters 4 and 5 and characters 7 and 8.
                this.leftPosition = Int32.Parse(itemString.Substring(4, 2));
                this.rightPosition = Int32.Parse(itemString.Substring(7, 2));

                // Only the exact character 'T' counts as true. Any other character reads as false.
                this.selected = itemString[0] == 'T';
                this.userDefined = itemString[2] == 'T';
                
                
                // Built-in columns ignore any name in the string and take their key from the
                // table. The key is then translated through the parent form's localisation.
                if(!this.userDefined)
                {
                    this.name = ListBoxAlblItems[(int)type];
                    this.translatedName = parent.CSLocalization.GetText(this.name);
                }
                else
                {
                    // A user-defined name starts at character 10. The single trailing ';' that
                    // GetAllValues appends is removed, so "MyAttr;" becomes "MyAttr". The name is
                    // shown untranslated.
                    String storedName = itemString.Substring(10);
                    this.name = storedName.EndsWith(";") ? storedName.Substring(0, storedName.Length - 1) : storedName;
                    this.translatedName = this.name;
                }
            }
        }

        /// <summary>
        /// This item's own selected flag decides the key, and the other item's flag is ignored.
        /// Sorting therefore gives a consistent order only when all items are in the same list. The
        /// argument must be a ListItem, or the cast throws.
        /// </summary>
        public int CompareTo(object other)
        {
            if (this.selected) 
            {
            	return this.rightPosition.CompareTo(((ListItem)other).rightPosition);
            }
            
            return this.leftPosition.CompareTo(((ListItem)other).leftPosition);
        }

        /// <summary>
        /// An item can equal another ListItem, or equal a bare ItemType value when the types match.
        /// Any other object, including null, gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj != null)
            {
                if (obj.GetType() == typeof(ListItem))
                {
                    ItemType thisType = this.type;
                    ItemType objType = ((ListItem)obj).type;

                    // All fields except leftPosition must match. Two items that differ only in
                    // their left-list slot count as equal.
                    if (this.name == ((ListItem)obj).name &&
                         this.ascending == ((ListItem)obj).ascending &&
                         this.translatedName == ((ListItem)obj).translatedName &&
                         this.rightPosition == ((ListItem)obj).rightPosition &&
                         this.selected == ((ListItem)obj).selected &&
                         this.userDefined == ((ListItem)obj).userDefined &&
                         thisType == objType)
                    {
                        return true;
                    }
                    else
                        return false;
                }
                else if (obj.GetType() == typeof(ItemType))
                {
                    // A boxed ItemType matches on type alone, so list searches by column type work
                    // without building a ListItem.
                    if (this.type == (ItemType)obj)
                    {
                        return true;
                    }
                    else
                        return false;
                }
            }

            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return this.translatedName;
        }

        /// <summary>
        /// Writes "selected;userDefined;left;right;" and appends "name;" for user-defined items.
        /// Example: a built-in chosen column at left 5, right 2 gives "T;F;05;02;".
        /// </summary>
        public String GetAllValues()
        {
            return (this.selected ? "T" : "F") + ";" +
                   (this.userDefined ? "T" : "F") + ";" +
                    this.leftPosition.ToString("D2") + ";" +
                    this.rightPosition.ToString("D2") + ";" +
                   (this.userDefined ? this.name + ";" : "");
        }
    }
}
