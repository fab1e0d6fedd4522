/*
 * Reads the public "Class" property of Tekla model objects by reflection, groups parts and
 * reinforcing bars that share a class into one PartData row, and turns the rows the user selected
 * into a numeric filter on class. GetPropertyValue supplies the class text for GetParts, and
 * ContainsValue and GetPropertyFilter later read it back from PartData as an integer.
 * UpdateOnChange writes a row's class onto a newly inserted object.
 */
using System.Collections.Generic;
using System.Linq;
using FenraVik.GenericViewer;
using Tekla.Structures.Filtering;
using Tekla.Structures.Filtering.Categories;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;
using TeklaModelObject = Tekla.Structures.Model.ModelObject;

/// <summary>
/// Groups parts and reinforcement by their public "Class" property and filters them by class
/// number.
/// </summary>
internal class ClassProperty : GenericProperty
{
    /// <summary>
    /// Matches by number, not text, so a search for "05" finds class "5"; a search or class that is
    /// not an integer never matches.
    /// </summary>
    public override bool ContainsValue(PartData part, string value)
    {
        int intValue;
        if (int.TryParse(part.Data as string, out int number))
        {
            if (int.TryParse(value, out intValue))
            {
                return intValue == number;
            }
        }

        return false;
    }

    /// <summary>
    /// Objects are visited in enumerator order, and each one with a class either joins the existing
    /// row with the same class text or starts a new row.
    /// </summary>
    public override List<PartData> GetParts(ModelObjectEnumerator selector)
    {
        var parts = new List<PartData>();

        foreach (TeklaModelObject o in selector)
        {
            var mainMark = GetPropertyValue(o) as string;

            if (string.IsNullOrWhiteSpace(mainMark)) continue;

            // Only parts and reinforcement are listed; other objects with a class are dropped.
            if (!IsAssignableFrom(o, typeof(Reinforcement), typeof(Part))) continue;

            // Finding the row is a linear scan of the rows built so far, so the cost grows with
            // objects times distinct classes.
            if (parts.Any(x => x.Data as string == mainMark))
            {
                parts.First(x => x.Data as string == mainMark).TeklaObjects.Add(o);
                continue;
            }

            var part = new PartData(this, o);
            parts.Add(part);
        }

        return parts.OrderBy(x => x.Data).ToList();
    }

    /// <summary>
    /// Each selected row adds a part-class test, plus a reinforcing-bar-class test when the row
    /// holds any bar, all joined with OR. For example, selecting class 3 with one bar in it gives
    /// "part class = 3 OR bar class = 3". With no rows selected the collection stays empty.
    /// </summary>
    public override BinaryFilterExpressionCollection GetPropertyFilter(List<PartData> parts)
    {
        var collection = new BinaryFilterExpressionCollection();

        var piecesFilters = parts.Where(x => x.IsSelected).ToList();

        // If a row's text is not an integer, int.Parse throws and the items added before it are
        // still returned.
        try
        {
            foreach (var part in piecesFilters)
            {
                collection.Add(new BinaryFilterExpressionItem(
                new BinaryFilterExpression(
                    new PartFilterExpressions.Class(),
                    NumericOperatorType.IS_EQUAL,
                    new NumericConstantFilterExpression(int.Parse(part.DataString))), BinaryFilterOperatorType.BOOLEAN_OR));

                if (part.TeklaObjects.Any(x => x is Reinforcement))
                {
                    collection.Add(new BinaryFilterExpressionItem(
                        new BinaryFilterExpression(
                            new ReinforcingBarFilterExpressions.Class(),
                            NumericOperatorType.IS_EQUAL,
                            new NumericConstantFilterExpression(int.Parse(part.DataString))
                        ), BinaryFilterOperatorType.BOOLEAN_OR));
                }
            }
        }
        catch (System.Exception e)
        {
            e.ToString();
        }

        return collection;
    }

    /// <summary>
    /// Returns the class as text for both int and string properties, or null when the object has no
    /// such property or its value is blank.
    /// </summary>
    public override object GetPropertyValue(TeklaModelObject modelObject)
    {
        var propertyInfo = (modelObject).GetType().GetProperty("Class", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);

        string posNumber = null;

        if (propertyInfo != null)
        {
            // Select loads the object's current values from the model before the property is read.
            modelObject.Select();
            if (propertyInfo.PropertyType == typeof(int))
            {
                posNumber = ((int)propertyInfo.GetValue(modelObject)).ToString();
            }
            else if (propertyInfo.PropertyType == typeof(string))
            {
                posNumber = propertyInfo.GetValue(modelObject) as string;
            }
        }

        if (!string.IsNullOrWhiteSpace(posNumber))
        {
            return posNumber;
        }

        return null;
    }

    public override string PropertyName => pelnovel.Loc.Localization.GetText("Position");

    /// <summary>
    /// SwitchProperty looks this property up by this id, which also goes out as a menu command
    /// parameter.
    /// </summary>
    public override string PropertyId => "PositionModelObject";

    /// <summary>
    /// The checks mirror GetParts, so only parts and bars with a Class property get a non-blank
    /// class. Select loads the object, the setter changes it in memory, and Modify commits it to
    /// the model.
    /// </summary>
    public override void UpdateOnChange(TeklaModelObject modelObject, PartData part)
    {
        var property = modelObject.GetType().GetProperty("Class", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);

        if (property == null)
            return;

        if (string.IsNullOrWhiteSpace(part.Data as string))
            return;

        if (!IsAssignableFrom(modelObject, typeof(Reinforcement), typeof(Part)))
            return;

        modelObject.Select();

        if (property.PropertyType == typeof(int))
        {
            property.SetValue(modelObject, int.Parse(part.Data as string));
        }
        else if (property.PropertyType == typeof(string))
        {
            property.SetValue(modelObject, part.Data as string);
        }

        modelObject.Modify();
    }
}
