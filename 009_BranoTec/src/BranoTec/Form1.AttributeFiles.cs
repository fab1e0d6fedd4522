/*
 * Builds a list of attribute file names for one extension by scanning the model's ATTRIBUTES
 * folder first and then each folder named in the XS_FIRM, XS_ENVIRONMENT and XS_PROJECT advanced
 * options, in that order. Names are stored without their extension and added only once, so the
 * first folder to supply a name fixes its place in the list. Dispose releases the form's component
 * container before the base class disposes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Tekla.Structures;
using Tekla.Structures.Dialog;
using Tekla.Structures.Model;

namespace BranoTec
{
	public partial class Form1 : ApplicationFormBase
	{
		public static List<string> GetAttributeFilesByWildcard(Model model, string extension)

		{
			List<string> list = new List<string>();
			string modelPath = System.IO.Path.Combine(model.GetInfo().ModelPath, "ATTRIBUTES");
			Form1.CollectMatchingFiles(extension, modelPath, ref list);
			for (int i = 0; i < 3; i++)
			{
				string stringAdvancedOption = string.Empty;
				if (i == 0)
				{
					TeklaStructuresSettings.GetAdvancedOption("XS_FIRM", ref stringAdvancedOption);
				}
				else
				{
					if (i == 1)
					{
						TeklaStructuresSettings.GetAdvancedOption("XS_ENVIRONMENT", ref stringAdvancedOption);
					}
					else
					{
						if (i == 2)
						{
							TeklaStructuresSettings.GetAdvancedOption("XS_PROJECT", ref stringAdvancedOption);
						}
					}
				}
				if (!string.IsNullOrWhiteSpace(stringAdvancedOption))
				{
					// The option value may hold several folders separated by semicolons; empty
					// entries are dropped, so "a;;b" gives two folders.
					string[] array2 = stringAdvancedOption.Split(new char[]
					{
						';'
					}, StringSplitOptions.RemoveEmptyEntries);
					for (int j = 0; j < array2.Length; j++)
					{
						string path = array2[j];
						Form1.CollectMatchingFiles(extension, path, ref list);
					}
				}
			}
			return list;
		}

		private static void CollectMatchingFiles(string extension, string path, ref List<string> list)
		{
			if (Directory.Exists(path))
			{
				try
				{
					string searchPattern = "*" + extension;
					foreach (string text in Directory.EnumerateFiles(path, searchPattern))
					{
						string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(text);
						// The wildcard can also match longer extensions, so the exact,
						// case-sensitive extension is checked again here.
						if (Path.GetExtension(text) == extension && !list.Contains(fileNameWithoutExtension))
						{
							list.Add(fileNameWithoutExtension);
						}
					}
				}
				catch (Exception ex)
				{
					// An enumeration error is only logged; names added before it stay in the list.
					Trace.TraceWarning(string.Format("Attribute search for {0} failed due to: {1}", extension, ex.Message));
				}
			}
		}

		private void HandleNoOpEvent(object sender, EventArgs e)
		{
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
