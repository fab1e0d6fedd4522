/*
 * Builds a Tekla wall component on a picked panel. DefineInput lets the user pick one part and
 * keeps it only if it is a panel-type beam or a contour plate, and PluginContext resolves that
 * input into the selected part. Run checks that the target component is in the catalog and that
 * permission is granted, then calls Compute when the context is valid. Compute reads the panel
 * points, top-edge shape and openings from WallGeometryCalculator and writes them as attributes of
 * a new component. The m_Inputs field links the two entry points: once DefineInput has filled it,
 * Run does not resolve its own argument again.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using pelnovel;
using Tekla.Structures.Catalogs;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;
using Tekla.Structures.Plugins;
using Point = Tekla.Structures.Geometry3d.Point;

namespace CS_Wood_wall_on_panel_Net_m082
{
    [Plugin("CS_Wood_wall_on_panel_Net_m082")]
    [PluginUserInterface("CS_Wood_wall_on_panel_Net_m082.CSWoodwallonpanelNetm082Form")]

    [InputObjectDependency(PluginBase.InputObjectDependency.NOT_DEPENDENT)]
    public class CSWoodwallonpanelNetm082Plugin : PluginBase
    {
        /// <summary>
        /// 文字列の表示を管理します
        /// </summary>
        private CSLocalization CSL;

        /// <summary>
        /// モデルへの処理を管理します
        /// </summary>
        private PluginContext m_PluginData;

        /// <summary>
        /// 入力オブジェクトを格納する配列
        /// </summary>
        private List<InputDefinition> m_Inputs;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="data"></param>
        public CSWoodwallonpanelNetm082Plugin(StructuresData data)
        {
            // The context is built once per instance from the dialog data and starts out valid;
            // only a failed resolve of the inputs clears that.
            m_PluginData = new PluginContext(this, data);
            // The picker prompt and the error message shown by Run are both read from this
            // localization file.
            CSL = new CSLocalization(Constant.S_FILE_NAME);
        }

        #region GUI操作イベント

        #region インプット入力イベント

        /// <summary>
        /// 入力を定義します。
        /// </summary>
        /// <returns></returns>
        public override List<InputDefinition> DefineInput()
        {

            // A new list is made on each call, so m_Inputs is never null after DefineInput runs,
            // which is what the null test in Run depends on.
            m_Inputs = new List<InputDefinition>();
            try
            {
                Picker picker = new Picker();
                string PPickText = CSL.GetText(Constant.PickerMessage1);

                ModelObject targetObject = picker.PickObject(Picker.PickObjectEnum.PICK_ONE_PART, PPickText);

                // The body always ends in break, so it runs exactly once; a beam of any other
                // type, or any other kind of part, adds nothing and leaves the list empty.
                while (true)
                {
                    if (targetObject is Beam)
                    {
                        if((targetObject as Beam).Type == Beam.BeamTypeEnum.PANEL)
                        {
                            m_Inputs.Add(new InputDefinition(targetObject.Identifier));
                        }
                    }
                    else if (targetObject is ContourPlate)
                    {
                        m_Inputs.Add(new InputDefinition(targetObject.Identifier));
                    }
                    break;
                }
            }
            catch 
            { 
            }
            // If picking throws, the exception is swallowed and the empty list reaches
            // ResolveSelectedPart, which marks the context invalid, so Run later creates nothing.
            m_PluginData.ResolveSelectedPart(m_Inputs);
            return m_Inputs;
        }

        #endregion

        #endregion

        #region ローダー処理
        /// <summary>
        /// 処理を実行します。
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public override bool Run(List<InputDefinition> input)
        {
            bool isSuccess = true;

            // The component with Constant.ComponentName and number 90000057 must be selectable
            // from the catalog, otherwise a localized message is shown and Run returns false
            // without touching the model; Compute inserts this same name and number.
            if (!new ComponentItem().Select(Constant.ComponentName, 90000057))
            {
                MessageBox.Show(CSL.GetText(Constant.MessageTKisNotInstalle));
                isSuccess = false;
                return isSuccess;
            }

            try
            {
                Security security = Security.GetInstance();
                security.SecretProgramNameString = Constant.SecretprogramNameString;
                security.SecretVersionNumberString = Constant.SecretversionNumberString;

                // When permission is refused, nothing is created, but Run still returns true.
                if (security.ObtainPermission(true)) 
                {
                    #region ダミーコード

                    // A temporary beam is inserted and deleted again right away, before the inputs
                    // are resolved or the component is built.
                    Beam dummyBeam = new Beam();
                    dummyBeam.Class = "4";
                    dummyBeam.StartPoint=new Point(0,0,0);
                    dummyBeam.EndPoint = new Point(10,0,0);
                    dummyBeam.Profile.ProfileString = "C_101X55X15x155X2";
                    dummyBeam.Insert();
                    dummyBeam.Delete();
                    #endregion

                    // When DefineInput did not run on this instance (m_Inputs still null), the
                    // inputs passed in are resolved here instead.
                    if (m_Inputs == null)
                    {
                        m_PluginData.ResolveSelectedPart(input);
                        m_Inputs = input;
                    }
                    // IsValid is false when there was no input, the input was not a part, or the
                    // lookup threw; Compute is then skipped and Run still reports success.
                    if (m_PluginData.IsValid)
                    {
                        Compute();
                    }
                }
            }
            catch (Exception e)
            { 
                // Any exception from the steps above only turns the result into false; its text is
                // not shown or logged.
                e.ToString();
                isSuccess = false;
            }
            return isSuccess;
        }

        #endregion

        #region 計算処理
        /// <summary>
        /// 計算をします。
        /// </summary>
        /// <returns></returns>
        private void Compute()
        {
            Component component = new Component();
            ComponentInput componentInput = new ComponentInput();

            // The calculator gets the selected part together with the position and origin settings
            // taken from the dialog data.
            WallGeometryCalculator wallGeometryCalculator = new WallGeometryCalculator(m_PluginData.SelectedPart, m_PluginData.Model, m_PluginData.Position, m_PluginData.OriginPosition);

            // Only the first three points become the component's input positions, so WallExamine
            // must return at least three; with fewer, the indexing below throws and Run returns
            // false.
            List<Point> panelPoints = wallGeometryCalculator.WallExamine();

            // The shape and the opening list are read only after WallExamine has run.
            WallGeometryCalculator.Shape getShape = wallGeometryCalculator.shape;
            List<WallGeometryCalculator.Opening> openings = wallGeometryCalculator.openings;

            component.Name = Constant.ComponentName;
            component.Number = 90000057;

            // Attributes from the dialog's attribute file are loaded first, so every value set
            // below overrides the loaded one.
            component.LoadAttributesFromFile(m_PluginData.AttributeFile);

            componentInput.AddOneInputPosition(panelPoints[0]);
            componentInput.AddOneInputPosition(panelPoints[1]);
            componentInput.AddOneInputPosition(panelPoints[2]);
            component.SetComponentInput(componentInput);


            // Shapes 0, 5 and 6 each write their own set: 0 writes only the two side heights, 5
            // adds the top height and top length, 6 adds the second top angle as well, and any
            // other number is written as top edge shape 0 with no heights.
            switch (getShape.shapeNumber)
            {
                case 0:

                    // 1辺から垂直を出す
                    component.SetAttribute(Constant.C_TOP_EDGE_SHAPE, getShape.shapeNumber);                    
                    component.SetAttribute(Constant.C_LEFT_HEIGHT, getShape.height);            //点0が点2よりも高いか、その差の長さ
                    component.SetAttribute(Constant.C_RIGHT_HEIGHT, getShape.height2);          //点1が点2よりも高いか、その差の長さ

                    break;
                case 5:


                    component.SetAttribute(Constant.C_TOP_EDGE_SHAPE, getShape.shapeNumber);                    
                    component.SetAttribute(Constant.C_Low_TOP_HEIGHT, getShape.topHeight);      //上部の高さが中心より低い量
                    component.SetAttribute(Constant.C_HIGH_LOW_HIGH, getShape.topLength);      //上部の長さ
                    component.SetAttribute(Constant.C_LEFT_HEIGHT, getShape.height);            //点0が点2よりも高いか、その差の長さ
                    component.SetAttribute(Constant.C_RIGHT_HEIGHT, getShape.height2);          //点1が点2よりも高いか、その差の長さ

                    break;
                case 6:

                    component.SetAttribute(Constant.C_TOP_EDGE_SHAPE, getShape.shapeNumber);    
                    component.SetAttribute(Constant.C_Low_TOP_HEIGHT, getShape.topHeight);      //上部の高さが中心より低い量
                    component.SetAttribute(Constant.C_HIGH_LOW_HIGH, getShape.topLength);       //上部の長さ
                    component.SetAttribute(Constant.C_HIGH_ANGLE, getShape.angle2);             //第２上部の角度
                    component.SetAttribute(Constant.C_LEFT_HEIGHT, getShape.height);            //点0が点2よりも高いか、その差の長さ
                    component.SetAttribute(Constant.C_RIGHT_HEIGHT, getShape.height2);          //点1が点2よりも高いか、その差の長さ
                    break;
                default:
                    component.SetAttribute(Constant.C_TOP_EDGE_SHAPE, 0);
                    break;
            }
            // i is declared outside the loop so the second loop carries on from the first slot
            // that had no opening.
            int i = 0;
            // At most six openings are written and any further ones in the list are ignored; each
            // attribute name joins C_OPENING, the index and a suffix, so index 2 gives C_OPENING +
            // "2" + C_WIDTH_W.
            for (; i < openings.Count && i < 6; i++)
            {
                component.SetAttribute(Constant.C_OPENING + i + Constant.C_OPENINGTYPE, (int)openings[i].openingType);
                component.SetAttribute(Constant.C_OPENING + i + Constant.C_UPPER_YH, openings[i].upperPositionOnY);
                component.SetAttribute(Constant.C_OPENING + i + Constant.C_LOWER_YL, openings[i].bottonPositionOnY);
                component.SetAttribute(Constant.C_OPENING + i + Constant.C_WIDTH_W, openings[i].width);
                double oppX;
                // The first opening keeps its X from the calculator; each later one stores the gap
                // from the end of the previous opening, e.g. previous at 500 with width 900 and
                // current at 2000 gives 2000 - (500 + 900) = 600, and the gap turns negative if an
                // opening starts before the previous one ends.
                if (i == 0)
                {
                    oppX = openings[i].positionOnX;
                }
                else
                {
                    oppX = openings[i].positionOnX - (openings[i - 1].positionOnX + openings[i - 1].width);
                }
                component.SetAttribute(Constant.C_OPENING_POSITION + i + Constant.C_DIFX, oppX);
            }
            // With two openings, slots 2 to 5 get type 0; only their type is reset, their other
            // opening attributes keep the loaded values.
            for (; i < 6; i++)
            {
                component.SetAttribute(Constant.C_OPENING + i + Constant.C_OPENINGTYPE, 0);
            }
            component.Insert();
        }
        #endregion
    }
}
