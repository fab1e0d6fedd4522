/*
 * Gathers straight dimensions from the views on a drawing sheet. It keeps only those whose prefix
 * text appears in dimensionPrefixes and turns each one into an export record with part and
 * assembly positions and a length string. CollectDimensions runs in two passes:
 * CollectDrawingDimensions fills _dimensionsList with the matching dimensions, then
 * CollectDimensionsFromDrawingObjects reads each one's related objects and adds an
 * ExportItemDimension to _exportDimensionItems. Both passes run only when the drawing handler and
 * model report a connection, TeklaDrawing is set and dimensionPrefixes holds at least one entry.
 * GetExportedString then formats the records as a complete or short text block headed by the
 * drawing mark.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tekla.Structures;
using Tekla.Structures.Drawing;
using Tekla.Structures.Model;
using pelnovel;
using Drawing = Tekla.Structures.Drawing.Drawing;
using Model = Tekla.Structures.Model.Model;
using ModelObject = Tekla.Structures.Model.ModelObject;
using Part = Tekla.Structures.Drawing.Part;
using Plugins.CS_Common_Library_Tekla_Structures;

namespace CS_Export_Drawing_Part_Dimensions_ML097
{
    public class Drawing: ExportItemBase
    {
        #region _constructors

        private CSLocalization _localization;
        private DrawingHandler _drawingHandler;
        /// <summary>
        /// Straight dimensions whose prefix text matched; filled by CollectDrawingDimensions and
        /// read by CollectDimensionsFromDrawingObjects. The list is cleared only in the
        /// constructor, so calling CollectDimensions again appends to it.
        /// </summary>
        private List<DrawingObject> _dimensionsList;
        /// <summary>
        /// One export record per entry of _dimensionsList, in the same order; read through
        /// ExportedDimensionItems and GetExportedString.
        /// </summary>
        private List<ExportItemDimension> _exportDimensionItems;
        private Model _model;

        public Drawing(CSLocalization localization)
        {
            // Both lists must exist before InitializeDrawing runs, because it calls Clear on them
            // and would otherwise throw a NullReferenceException.
            _dimensionsList = new List<DrawingObject>();
            _exportDimensionItems = new List<ExportItemDimension>();
            InitializeDrawing(localization);
        }

        #endregion

        #region Privates

        private bool CheckInitialVariables()
        {
            bool correct = true;
            // The non-short-circuit & evaluates every check. The result is true only when both
            // Tekla connections are up, TeklaDrawing is assigned and dimensionPrefixes has at
            // least one entry.
            return correct & CheckTeklaAppStatus() & (TeklaDrawing != null)
                        & (dimensionPrefixes != null && dimensionPrefixes.Count > 0) & (_dimensionsList != null);
        }

        /// <summary>
        /// For each kept dimension, walks its related drawing objects. Part objects supply model
        /// identifiers; any other object marks the record ObjectNotPart and adds its short type
        /// name to InnerInfoDetail. Part and assembly positions are then read from the model part
        /// behind each identifier.
        /// </summary>
        private void CollectDimensionsFromDrawingObjects()
        {
            foreach( var drawingObject in _dimensionsList)
            {

                ExportItemDimension dimensionExportItem = new ExportItemDimension(_localization);
                bool isStraightDimensionType = false;
                InfoCodeTypes tempInfoCode_ = InfoCodeTypes.Ok;
                string innerInfoDetail_ = string.Empty;

                // This is an exact type match, so a subclass of StraightDimension gets no record,
                // because of the continue further down.
                if (drawingObject.GetType().Equals(typeof(StraightDimension)))
                {
                    isStraightDimensionType = true;

                    StraightDimension straightDimension = drawingObject as StraightDimension;
                    List<DrawingObject> relatedObjects = new List<DrawingObject>();

                    List<Identifier> partIdentifiers = new List<Identifier>();
                    var dimensionRelatedObjects = straightDimension.GetRelatedObjects();
                    // The related-object enumerator is drained into a list before any object is
                    // inspected.
                    while(dimensionRelatedObjects.MoveNext())
                    {
                        relatedObjects.Add(dimensionRelatedObjects.Current);
                    }
                    
                    foreach( var drawingObjectItem in relatedObjects)
                    {
                        if(drawingObjectItem.GetType().Equals(typeof(Part)))
                        {
                            var partObject = drawingObjectItem as Part;
                            partObject.Select();
                            // Sets DifferentParts once an identifier differs from an earlier one:
                            // related parts A, A keep Ok, and A, B give DifferentParts. Because
                            // the code is overwritten in loop order, the last object that triggers
                            // a code decides it; for example, a non-part after two different parts
                            // leaves ObjectNotPart.
                            if(partIdentifiers.Count >0 && (partIdentifiers.Where(i => !i.Equals(partObject.ModelIdentifier))).ToList().Count > 0 )
                            {
                                // more "parts"/"objects" for the dimension
                                tempInfoCode_ = InfoCodeTypes.DifferentParts;
                            }
                            // add object identifier for additional model data collect
                            partIdentifiers.Add(partObject.ModelIdentifier);
                            // Registers the identifier with the shared library instance so the
                            // loop below can fetch the model part through GetModelObject.
                            ModelIdentifiersLibrary.GetInstance().AddModelObjectIdentifier(partObject.ModelIdentifier);
                        }
                        else
                        {
                            // dimension object isn't a part
                            tempInfoCode_ = InfoCodeTypes.ObjectNotPart;
                            var detail = drawingObjectItem.GetType().ToString();
                            // Keeps only the text after the last dot of the full type name, so
                            // "A.B.Text" adds "Text, ". The trailing separator is kept after the
                            // last name as well.
                            detail = (detail.Split('.')).Last();
                            innerInfoDetail_ += (detail + ", ");
                        }
                    }

                    // This is the same prefix text that CollectDrawingDimensions matched against
                    // dimensionPrefixes.
                    dimensionExportItem.Prefix = GetDimensionPrefsFixedText(straightDimension);

                    
                    foreach( Identifier id in partIdentifiers)
                    {
                        // Identifiers whose model object is not a model Part are skipped.
                        // AddAssemblyNumber and AddPartNumber drop empty and repeated positions,
                        // so two identifiers with the same position give one entry.
                        Tekla.Structures.Model.Part partObject = (ModelIdentifiersLibrary.GetInstance().GetModelObject(id)) as Tekla.Structures.Model.Part;
                        if(partObject != null)
                        {
                            string assemblyNumber = string.Empty;
                            partObject.GetReportProperty("ASSEMBLY.ASSEMBLY_POS", ref assemblyNumber);
                            dimensionExportItem.AddAssemblyNumber(assemblyNumber);
                            string partNumber = string.Empty;
                            partObject.GetReportProperty("PART.PART_POS", ref partNumber);
                            dimensionExportItem.AddPartNumber(partNumber);
                        }
                    }
                    dimensionExportItem.Length = GetDimensionLength(straightDimension);
                    dimensionExportItem.InfoCode = tempInfoCode_;
                    dimensionExportItem.InnerInfoDetail = innerInfoDetail_;
                }

                // Objects that are not StraightDimension leave no export record.
                if(!isStraightDimensionType)
                {
                    continue;
                }

                _exportDimensionItems.Add(dimensionExportItem);
            }
        }


        /// <summary>
        /// Keeps the straight dimensions whose prefix text is listed in dimensionPrefixes. With
        /// prefixes {"A"}, a dimension prefixed "A" is kept and one prefixed "B" is dropped.
        /// </summary>
        private void CollectDrawingDimensions()
        {
            Type desiredType = typeof(Tekla.Structures.Drawing.StraightDimension);
            // The type is passed to GetAllObjects and also checked again exactly here, so only
            // objects whose runtime type is StraightDimension itself pass.
            var objectsList =
                from object1 in AllDimensionsInDrawing(desiredType)
                where object1.GetType().Equals(typeof(Tekla.Structures.Drawing.StraightDimension))
                select object1;
            foreach(var dimObject in objectsList)
            {
                var dimensionPrefix = GetDimensionPrefsFixedText(dimObject as Tekla.Structures.Drawing.StraightDimension);
                if(dimensionPrefixes.Contains(dimensionPrefix))
                {
                    _dimensionsList.Add(dimObject);
                }
            }
        }


        /// <summary>
        /// Takes the text of the first value element, then strips the prefix and postfix texts. For
        /// example, value "A1200mm" with prefix "A" and postfix "mm" becomes "1200mm" and then
        /// "1200". Returns empty for a null dimension, or when the first value element is not a
        /// TextElement.
        /// </summary>
        private string GetDimensionLength(StraightDimension straightDimension)
        {
            string returnedString = string.Empty;
            if(straightDimension != null)
            {
                string valueText = string.Empty;
                straightDimension.Select();
                if(straightDimension.Value != null)
                {
                    // value element 
                    TextElement firstTextElementInValue = null;
                    bool tempValue = false;

                    // Only the first element of Value is kept; later elements are read past but
                    // ignored.
                    foreach( var valueTemp in straightDimension.Value)
                    {
                        if(!tempValue)
                        {
                            firstTextElementInValue = valueTemp as TextElement;
                            tempValue = true;
                        }
                    }
                    if(firstTextElementInValue != null)
                    {
                        valueText = firstTextElementInValue.Value;
                    }
                }

                string dimensionPrefix = GetDimensionPrefsFixedText(straightDimension);
                // The strict length comparison leaves a value that equals the prefix alone
                // unchanged instead of reducing it to empty; the postfix check below works the
                // same way.
                if(!string.IsNullOrEmpty(dimensionPrefix) && valueText.Length> dimensionPrefix.Length && valueText.StartsWith(dimensionPrefix))
                {
                    valueText = valueText.Remove(0, dimensionPrefix.Length);
                }

                // clear postfix if present
                string dimensionPostix = GetDimensionPostsFixedText(straightDimension);
                if(!string.IsNullOrEmpty(dimensionPostix) && valueText.Length> dimensionPostix.Length && valueText.EndsWith(dimensionPostix))
                {
                    // The postfix starts at length minus postfix length: "1200mm" gives index 4.
                    int indexPostSearch = valueText.Length - dimensionPostix.Length;
                    // The body runs at most once, because it removes the postfix and then breaks.
                    while(straightDimension != null)
                    {
                        valueText = valueText.Remove(indexPostSearch, dimensionPostix.Length);
                        break;
                    }
                }

                returnedString = valueText;
            }
            return returnedString;
        }


        /// <summary>
        /// Returns the text of the last TextElement in the postfix container, or empty if there is
        /// none. The while loop acts as a single null-guarded pass.
        /// </summary>
        private string GetDimensionPostsFixedText(StraightDimension straightDimension)
        {
            string endText = string.Empty;
            while(straightDimension != null)
            {
                straightDimension.Select();
                foreach( var elementBase in straightDimension.Attributes.DimensionValuePostfix)
                {
                    if(elementBase is TextElement)
                    {
                        endText = (elementBase as TextElement).Value;
                    }
                }
                break;
            }
            return endText;
        }

        /// <summary>
        /// Uses the same scheme as GetDimensionPostsFixedText, but on the prefix container. The
        /// last TextElement wins, so a prefix made of several text elements yields only its final
        /// part.
        /// </summary>
        private string GetDimensionPrefsFixedText(StraightDimension straightDimension)
        {
            string detailsText = string.Empty;
            while(straightDimension != null)
            {
                straightDimension.Select();
                foreach( var elementBase in straightDimension.Attributes.DimensionValuePrefix)
                {
                    if(elementBase is TextElement)
                    {
                        detailsText = (elementBase as TextElement).Value;
                    }
                }
                break;
            }
            return detailsText;
        }

        /// <summary>
        /// Gathers objects of the given type from every view on the sheet, in view order.
        /// </summary>
        private List<DrawingObject> AllDimensionsInDrawing( Type objectsType )
        {
            List<DrawingObject> returnedSet = new List<DrawingObject>();
            foreach( var view in AllTeklaSheetViews())
            {
                DrawingObjectEnumerator objectEnum = view.GetAllObjects(objectsType);
                // Instances come back unselected, which is why the attribute readers above call
                // Select before reading values.
                objectEnum.SelectInstances = false;
                while(objectEnum.MoveNext())
                {

                    returnedSet.Add(objectEnum.Current);

                }
            }
            return returnedSet;
        }

        /// <summary>
        /// Returns an empty list when the sheet gives no view enumerator; entries that are not View
        /// objects are skipped.
        /// </summary>
        private List<View> AllTeklaSheetViews()
        {
            List<View> allViews = new List<View>();
            DrawingObjectEnumerator viewEum = this.TeklaDrawing.GetSheet().GetViews();
            if(viewEum == null)
            {
                return allViews;
            }
            viewEum.SelectInstances = false;
            while(viewEum.MoveNext())
            {
                View view = viewEum.Current as View;
                if(view == null)
                {
                    continue;
                }
                allViews.Add(view);
            }
            return allViews;
        }

        /// <summary>
        /// Starts with an empty prefix list and creates new model and drawing handler objects,
        /// whose connection status CheckTeklaAppStatus checks later.
        /// </summary>
        private void InitializeDrawing(CSLocalization localization)
        {
            _dimensionsList.Clear();
            dimensionPrefixes = new List<string>();
            _exportDimensionItems.Clear();

            _model = new Model();
            _drawingHandler = new DrawingHandler();

            this._localization = localization;
        }

        #endregion

        #region Interface

        public System.Collections.Generic.IEnumerable<ExportItemDimension> ExportedDimensionItems
        {
            get
            {
                return _exportDimensionItems.AsEnumerable();
            }
        }
        public Tekla.Structures.Drawing.Drawing TeklaDrawing
        {
            get;
            set;
        }

        /// <summary>
        /// Callers fill this list after construction; CollectDimensions does nothing while it is
        /// empty.
        /// </summary>
        public List<string> dimensionPrefixes
        {
            get;
            private set;
        }

        public void CollectDimensions()
        {
            // Order matters: the second pass reads the list that the first pass fills.
            if(CheckInitialVariables())
            {
                CollectDrawingDimensions();
                CollectDimensionsFromDrawingObjects();
            }
        }

        /// <summary>
        /// Return string which contains collected values
        /// </summary>
        /// <returns>string which contains collected values</returns>
        public System.Text.StringBuilder GetCompleteExportedString()
        {
            return GetExportedString(ExportManager.ExportItemRepresentationType.Complete);
        }

        /// <summary>
        /// Returns an empty builder when no record was collected. Otherwise it writes the drawing
        /// mark padded to the prefix column width, then one line per record. Complete adds a blank
        /// line after the title and another after the records; Short appends " :" to the title.
        /// </summary>
        public System.Text.StringBuilder GetExportedString(ExportManager.ExportItemRepresentationType exportRepresentation)
        {
            System.Text.StringBuilder drawingExportedString = new System.Text.StringBuilder();
            int maxExportCategory = ExportedDimensionItems.OrderBy(x => x.Prefix).ToList().Count;
            if(maxExportCategory > 0)
            {
                int prefixWidth = 0;
                // If no width is registered, prefixWidth stays 0, the value TryGetValue sets on a
                // miss.
                ExportManager.ExportItemsWidths.TryGetValue(ExportManager.ExportItemType.Prefix, out prefixWidth);
                string drawingTitleFormat = ExportManager.ConstructAlignedString(0, ExportManager.TextAlignType.Left, prefixWidth);
                if(exportRepresentation == ExportManager.ExportItemRepresentationType.Short)
                {
                    drawingTitleFormat += " :";
                }
                drawingExportedString.AppendLine(string.Format(drawingTitleFormat, TeklaDrawing.Mark));
                if(exportRepresentation == ExportManager.ExportItemRepresentationType.Complete)
                {
                    drawingExportedString.AppendLine();
                }
                foreach( ExportItemDimension dimension in _exportDimensionItems)
                {
                    if(exportRepresentation == ExportManager.ExportItemRepresentationType.Complete)
                    {
                        drawingExportedString.AppendLine(dimension.GetCompleteExportedString().ToString());
                    }
                    else
                    {
                        drawingExportedString.AppendLine(dimension.GetShortExportedString().ToString());
                    }
                }
                if(exportRepresentation == ExportManager.ExportItemRepresentationType.Complete)
                {
                    drawingExportedString.AppendLine();
                }
            }
            return drawingExportedString;
        }

        /// <summary>
        /// Method return string which contains collected values
        /// </summary>
        /// <returns>string which contains collected values</returns>
        public System.Text.StringBuilder GetShortExportedString()
        {
            return GetExportedString(ExportManager.ExportItemRepresentationType.Short);
        }

        private bool CheckTeklaAppStatus()
        {
            bool returnedValue = true;
            // Converts each condition to 0 or 1 and combines them with a bitwise AND, so the
            // result is true only when both connection checks return true.
            return (Convert.ToInt32(returnedValue)
                        & Convert.ToInt32(_drawingHandler != null && _drawingHandler.GetConnectionStatus())
                        & Convert.ToInt32(_model != null && _model.GetConnectionStatus())) > 0;

        }

        #endregion
    }
}
