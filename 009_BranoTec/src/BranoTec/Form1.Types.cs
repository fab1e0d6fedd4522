/*
 * Gives the main form a way to close itself from any thread and declares the report export
 * formats. It also declares private delegate types: some take no arguments and return the form, a
 * string or an int, some return nothing, and some take a single string or int.
 */
using System.Drawing;
using System.Windows.Forms;
using pelnovel;
using CS_Net_OLE;

using Tekla.Structures;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Filtering;
using Tekla.Structures.Filtering.Categories;
using TSDU = Tekla.Structures.Dialog.UIControls;
using Tekla.Structures.Dialog;

using Point = Tekla.Structures.Geometry3d.Point;
using Line = Tekla.Structures.Geometry3d.Line;
using Polygon = Tekla.Structures.Model.Polygon;
using Plane = Tekla.Structures.Geometry3d.GeometricPlane;

#pragma warning disable CS0168, CS0169

namespace BranoTec
{
    public partial class Form1 : Tekla.Structures.Dialog.ApplicationFormBase
    {
        void CloseForm()
        {
            // Invoke runs Close on the thread that owns the form's handle and waits for it to
            // finish, so a worker thread can call CloseForm.
            this.Invoke(new MethodInvoker(Close));
        }

        /// <summary>
        /// Excel is explicitly 0, so WebBrowser is 1. Code that stores or compares the numeric
        /// value depends on this order.
        /// </summary>
        public enum ExportedReportFormats
        {
            Excel = 0,
            WebBrowser
        }

        /// <summary>
        /// These delegate types have no arguments and return the form, a string or an int, or
        /// return nothing.
        /// </summary>
        private delegate Form1 FormProvider();
        private delegate string GetLabelCallback();
        private delegate int CountProvider();
        private delegate int GetMaxCallback();
        private delegate void InvalidateLabelCallback();
        private delegate void InvalidateProgressCallback();
        private delegate void CloseAction();
        private delegate void SetTextCallback(string text);
        private delegate void LabelSetter(string text);
        private delegate void SetValueCallback(int value);
        private delegate void SetRangeCallback(int value);
        private delegate void LimitSetter(int value);
    }
}
