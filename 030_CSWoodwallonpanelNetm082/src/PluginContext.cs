/*
 * Holds the model connection and the dialog settings for the plugin, and turns its input list into
 * one selected part. The constructor copies the attribute file, position and origin from
 * StructuresData, replaces out-of-range origin values with START, and starts with IsValid true.
 * ResolveSelectedPart must run before SelectedPart is read; it sets IsValid false when there is no
 * input, no part is found, or the lookup throws, and nothing ever sets it back to true.
 */
using System;
using System.Collections.Generic;
using Tekla.Structures;
using Tekla.Structures.Datatype;
using Tekla.Structures.Filtering;
using Tekla.Structures.Filtering.Categories;
using Tekla.Structures.Model;
using Tekla.Structures.Plugins;
using GeometP = Tekla.Structures.Geometry3d.Point;
using GeometV = Tekla.Structures.Geometry3d.Vector;
using GeometL = Tekla.Structures.Geometry3d.LineSegment;
using Position = CS_Wood_wall_on_panel_Net_m082.Constants.Position;
using CS_Wood_wall_on_panel_Net_m082.Constants;

/// <summary>
/// モデルへの処理を管理します
/// </summary>
class PluginContext
{
    /// <summary>
    /// The last list given to ResolveSelectedPart; it is stored there and not read anywhere else.
    /// </summary>
    private List<PluginBase.InputDefinition> inputs;

    private PluginBase plugin;

    private string attributeFile;
    private Position position;
    private OriginPosition originPosition;

    private bool isValid;

    private Model model;
    private Part selectedPart;

    public PluginContext(PluginBase pluginBase, CS_Wood_wall_on_panel_Net_m082.StructuresData data)
    {
        IsValid = true;

        plugin = pluginBase;

        Model = new Model();

        AttributeFile = data.attribute;
        // The position value is cast with no range check, unlike the origin below.
        Position = (Position)data.position;
        // Origin values 0 to 2 are cast directly; anything above 2 or below 0 falls back to START,
        // so both 3 and -1 give START.
        if (data.originPosition > 2)
        {
            OriginPosition = OriginPosition.START;
        }
        else if (data.originPosition >= 0)
        {
            OriginPosition = (OriginPosition)data.originPosition;
        }
        else
        {
            OriginPosition = OriginPosition.START;
        }
        Initialize();
    }
    /// <summary>
    /// 画面上から取得したアタッチメント図面のデータ
    /// </summary>
    public string AttributeFile
    {
        get { return attributeFile; }
        private set
        {
            attributeFile = value;
        }
    }
    /// <summary>
    /// 画面上から取得したタグ位置のデータ
    /// </summary>
    public Position Position
    {
        get { return position; }
        private set
        {
            position = value;
        }
    }
    /// <summary>
    /// 画面上から取得した基準点のデータ
    /// </summary>
    public OriginPosition OriginPosition
    {
        get { return originPosition; }
        private set
        {
            originPosition = value;
        }
    }
    /// <summary>
    /// 計算できるかどうかのフラグ
    /// </summary>
    public bool IsValid
    {
        get { return isValid; }
        private set
        {
            isValid = value;
        }
    }
    public Model Model
    {
        get { return model; }
        private set
        {
            model = value;
        }
    }
    public Part SelectedPart
    {
        get { return selectedPart; }
        private set
        {
            selectedPart = value;
        }
    }
    public void ResolveSelectedPart(List<PluginBase.InputDefinition> inputs)
    {
        try
        {
            this.inputs = inputs;
            // A null or empty list marks the context invalid, and SelectedPart stays as it was.
            if (null == this.inputs || 0 == this.inputs.Count)
            {
                IsValid = false;
            }
            else if (inputs[inputs.Count - 1].GetInput() is Identifier)
            {

                // Only the last input is used, so with three inputs only the third is looked up.
                Identifier id = inputs[inputs.Count - 1].GetInput() as Identifier;
                ModelObject selectedInput = Model.SelectModelObject(id);
                // If the object is not a Part, SelectedPart keeps its earlier value, which is null
                // on a first call, and the check below then marks the context invalid.
                if (selectedInput is Part)
                {
                    SelectedPart = selectedInput as Part;
                }
            }

            if (null == SelectedPart)
            {
                IsValid = false;
            }
        }
        catch
        {
            // Any exception, such as one from the model lookup, marks the context invalid instead
            // of reaching the caller.
            IsValid = false;
        }
    }

    private void Initialize()
    {

    }

}
