/*
 * Holds one exported dimension (prefix text, length text, part and assembly positions and a status
 * code) and formats it as a fixed-width text row. Positions arrive through AddPartNumber and
 * AddAssemblyNumber, which drop empty and repeated values, and are exposed as comma-separated
 * strings. The complete row uses the prefix, part number, length and warning column widths from
 * ExportManager.ExportItemsWidths. The short row uses only the prefix and length widths, plus
 * ExportManager's separator and gap strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using pelnovel;
using Plugins.CS_Common_Library_Tekla_Structures;
namespace CS_Export_Drawing_Part_Dimensions_ML097
{
    public class ExportItemDimension: ExportItemBase
    {
        private CSLocalization _localization;
        public ExportItemDimension(CSLocalization localization)
        {
            this.AssemblyNumbers = new List<string>();
            this.PartNumbers = new List<string>();
            // Records start as Ok; the caller replaces the code after inspecting the related
            // objects.
            this.InfoCode = InfoCodeTypes.Ok;
            _localization = localization;
        }

        private List<string> AssemblyNumbers
        {
            get;
            set;
        }

        /// <summary>
        /// Joins positions with ", " and adds no trailing separator: ["A1", "A2"] gives "A1, A2",
        /// and an empty list gives an empty string.
        /// </summary>
        public string AssemblyNumbersString
        {
            get
            {
                string returnedString = string.Empty;
                if(AssemblyNumbers != null)
                {
                    for( int numbeIndex = 0; numbeIndex < AssemblyNumbers.Count; numbeIndex++)
                    {
                        returnedString += AssemblyNumbers[numbeIndex];
                        if(numbeIndex < AssemblyNumbers.Count - 1)
                        {
                            returnedString += ", ";
                        }
                    }
                }
                return returnedString;
            }
        }

        public InfoCodeTypes InfoCode
        {
            get;
            set;
        }

        /// <summary>
        /// Maps InfoCode to localized text. ObjectNotPart appends InnerInfoDetail in parentheses,
        /// and any code without a case here, such as DifferentParts, yields an empty string.
        /// </summary>
        public string InfoDetail
        {
            get
            {
                string returnedString = string.Empty;
                switch(InfoCode)
                {
                    case InfoCodeTypes.Ok:
                        returnedString = _localization.GetText("InfoCodeDescriptionSheduledForExport");
                        break;
                    case InfoCodeTypes.ObjectNotPart:
                        returnedString = _localization.GetText("InfoCodeDescriptionObjectNotPart") + " (" + InnerInfoDetail + ")";
                        break;
                }
                return returnedString;
            }
        }

        public string InnerInfoDetail
        {
            get;set;
        }

        public string Length
        {
            get;set;
        }

        /// <summary>
        /// Parses Length with the current culture's number rules. Text that fails to parse,
        /// including null, gives 0 because TryParse sets the out value to 0 on failure. Under a
        /// culture with a comma group separator, "1,200" gives 1200.
        /// </summary>
        public double LengthEvaluated
        {
            get
            {
                double returnedVal = 0;
                Double.TryParse(this.Length, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.CurrentCulture, out returnedVal);
                return returnedVal;
            }
        }

        public string PartNumbersString
        {
            get
            {
                string returnedString = string.Empty;
                if(PartNumbers != null)
                {
                    for( int numbeIndex = 0; numbeIndex < PartNumbers.Count; numbeIndex++)
                    {
                        returnedString += PartNumbers[numbeIndex];
                        if(numbeIndex < PartNumbers.Count - 1)
                        {
                            returnedString += ", ";
                        }
                    }
                }
                return returnedString;
            }
        }

        public string Prefix
        {
            get;set;
        }

        private List<string> PartNumbers
        {
            get;
            set;
        }

        /// <summary>
        /// Ignores null, empty and already listed values and keeps first-seen order. The list is
        /// filled only here and read by AssemblyNumbersString.
        /// </summary>
        public void AddAssemblyNumber( string assemblyNumber )
        {
            if(!string.IsNullOrEmpty(assemblyNumber))
            {
                if(!AssemblyNumbers.Contains(assemblyNumber))
                {
                    AssemblyNumbers.Add(assemblyNumber);
                }
            }
        }

        /// <summary>
        /// Same rules as AddAssemblyNumber; the result is read by PartNumbersString, which feeds
        /// the complete row.
        /// </summary>
        public void AddPartNumber( string partNumber )
        {
            if(!string.IsNullOrEmpty(partNumber))
            {
                if(!PartNumbers.Contains(partNumber))
                {
                    PartNumbers.Add(partNumber);
                }
            }
        }

        /// <summary>
        /// Method return string which contains collected values
        /// </summary>
        /// <returns>string which contains collected values</returns>
        public System.Text.StringBuilder GetCompleteExportedString()
        {
            int prefixWidth = 0;
            int partNumberWidth = 0;
            int lengthWidth = 0;
            int warningWidth = 0;
            // Any width missing from the table stays 0 after TryGetValue.
            ExportManager.ExportItemsWidths.TryGetValue(ExportManager.ExportItemType.Prefix, out prefixWidth);
            ExportManager.ExportItemsWidths.TryGetValue(ExportManager.ExportItemType.PartNumber, out partNumberWidth);
            ExportManager.ExportItemsWidths.TryGetValue(ExportManager.ExportItemType.Length, out lengthWidth);
            ExportManager.ExportItemsWidths.TryGetValue(ExportManager.ExportItemType.Warning, out warningWidth);
            string dimesionTitleFormat = ExportManager.ConstructAlignedString(0, ExportManager.TextAlignType.Left, prefixWidth);
            string dimesionValuesFormat = ExportManager.ConstructAlignedString(1, ExportManager.TextAlignType.Left, partNumberWidth);
            string dimesionLengthFormat = ExportManager.ConstructAlignedString(2, ExportManager.TextAlignType.Right, lengthWidth);
            string dimesionDetailFormat = ExportManager.ConstructAlignedString(3, ExportManager.TextAlignType.Left, warningWidth);
            // Placeholders 0 to 3 take prefix, part positions, length and info text. Assembly
            // positions do not appear in this row.
            string exportString = string.Format(dimesionTitleFormat + dimesionValuesFormat + dimesionLengthFormat + dimesionDetailFormat, this.Prefix, this.PartNumbersString, this.Length, this.InfoDetail);
            return new StringBuilder(exportString);
        }

        /// <summary>
        /// Method return string which contains collected values
        /// </summary>
        /// <returns>string which contains collected values</returns>
        public System.Text.StringBuilder GetShortExportedString()
        {
            int lengthWidth = 0;
            int prefixWidth = 0;
            ExportManager.ExportItemsWidths.TryGetValue(ExportManager.ExportItemType.Prefix, out prefixWidth);
            ExportManager.ExportItemsWidths.TryGetValue(ExportManager.ExportItemType.Length, out lengthWidth);
            // The short row is prefix, separator, right-aligned length, gap and separator; part
            // positions, assembly positions and status text are left out.
            string exportString = string.Format(ExportManager.ConstructAlignedString(0, ExportManager.TextAlignType.Left, prefixWidth)
                                                + ExportManager.ColumnSeparator + ExportManager.ConstructAlignedString(1, ExportManager.TextAlignType.Right, lengthWidth) + ExportManager.ColumnGap + ExportManager.ColumnSeparator, this.Prefix, this.Length);

            return new StringBuilder(exportString);
        }
    }
}
