internal partial class WallDataBridge
{
	/// <summary>
	/// Receives the Set calls whenever plugin is null; only the constructor taking a CyreNexForm
	/// assigns it.
	/// </summary>
	private CyreNex.CyreNexForm form;

	/// <summary>
	/// When non-null, every Push method sends its values here instead of to form.
	/// </summary>
	private CyreNex.CyreNexPlugin plugin;

	/// <summary>
	/// Indexed as tables[table][row][cell]. Each Push method reads one fixed table (0 to 6),
	/// matches cell 1 against the key and takes its data from cell 2 onward.
	/// </summary>
	private System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<string>>> tables;

	public WallDataBridge(CyreNex.CyreNexForm ownerForm, string dataPath)
	{
		form = ownerForm;
		// Every other method indexes tables directly, so they depend on what this call leaves in
		// it.
		LoadTables(dataPath);

	}

	public WallDataBridge(CyreNex.CyreNexPlugin ownerPlugin, string dataPath)
	{
		plugin = ownerPlugin;
		LoadTables(dataPath);

	}

	/// <summary>
	/// Integer cells from the first matching row go into values, and any non-integer cell
	/// overwrites textValue, so the last one wins. For example, the cells "3","5","A" give values
	/// {3,5} and textValue "A".
	/// </summary>
	public void PushBoardLayers(string key)
	{
		System.Collections.Generic.List<System.Collections.Generic.List<string>> table = tables[0];
		System.Collections.Generic.List<int> values = new System.Collections.Generic.List<int>();
		string textValue = string.Empty;
		for (int i = 0; i < table.Count; i++)
		{
			if (key == table[i][1])
			{
				for (int j = 2; j < table[i].Count; j++)
				{
					int result;
					if (int.TryParse(table[i][j], out result))
					{
						values.Add(result);
					}
					else
					{
						textValue = table[i][j];
					}
				}
				// Only the first row whose cell 1 equals the key is used; later duplicates are
				// ignored.
				break;
			}
		}
		// This is false both for an unknown key and for a row with no integer cells, and then
		// nothing is sent.
		if (values.Count > 0)
		{
			// Every Push method uses the same routing: plugin if it is set, otherwise form.
			if (plugin == null)
			{
				form.SetBoardLayers(values, textValue);
			}
			else
			{
				plugin.SetBoardLayers(values, textValue);
			}
		}

	}

	/// <summary>
	/// Cells from index 2 onward of the first matching row are passed on unchanged as strings.
	/// </summary>
	public void PushFrameValues(string key)
	{
		System.Collections.Generic.List<System.Collections.Generic.List<string>> table = tables[1];
		System.Collections.Generic.List<string> values = new System.Collections.Generic.List<string>();
		for (int i = 0; i < table.Count; i++)
		{
			if (key == table[i][1])
			{
				for (int j = 2; j < table[i].Count; j++)
				{
					string item = table[i][j];
					values.Add(item);
				}
				break;
			}
		}
		if (values.Count > 0)
		{
			if (plugin == null)
			{
				form.SetFrameValues(values);
			}
			else
			{
				plugin.SetFrameValues(values);
			}
		}

	}

	public void PushFrame2Values(string key)
	{
		System.Collections.Generic.List<System.Collections.Generic.List<string>> table = tables[2];
		System.Collections.Generic.List<double> values = new System.Collections.Generic.List<double>();
		for (int i = 0; i < table.Count; i++)
		{
			if (key == table[i][1])
			{
				for (int j = 2; j < table[i].Count; j++)
				{
					double value = 0.0;
					// A cell that fails to parse adds 0.0 instead of being skipped, so every value
					// keeps its cell position. For example, "1.5","x" gives {1.5, 0.0}.
					if (double.TryParse(table[i][j], out value))
					{
						values.Add(value);
						continue;
					}

					values.Add(0.0);
				}
				break;
			}
		}
		if (values.Count > 0)
		{
			if (plugin == null)
			{
				form.SetFrame2Values(values);
			}
			else
			{
				plugin.SetFrame2Values(values);
			}
		}

	}

	public void PushProfileValues(string key)
	{
		System.Collections.Generic.List<System.Collections.Generic.List<string>> table = tables[3];
		System.Collections.Generic.List<string> values = new System.Collections.Generic.List<string>();
		for (int i = 0; i < table.Count; i++)
		{
			if (key == table[i][1])
			{
				for (int j = 2; j < table[i].Count; j++)
				{
					string item = table[i][j];
					values.Add(item);
				}
				break;
			}
		}
		// Pads the list to at least 40 entries, so the check below always passes and an unknown
		// key still sends 40 empty strings.
		for (int k = values.Count; k < 40; k++)
		{
			values.Add(string.Empty);
		}
		if (values.Count > 0)
		{
			if (plugin == null)
			{
				form.SetProfileValue(values);
			}
			else
			{
				plugin.SetProfileValue(values);
			}
		}

	}

	public void PushPlateValues(string key)
	{
		System.Collections.Generic.List<System.Collections.Generic.List<string>> table = tables[4];
		System.Collections.Generic.List<string> values = new System.Collections.Generic.List<string>();
		for (int i = 0; i < table.Count; i++)
		{
			if (key == table[i][1])
			{
				for (int j = 2; j < table[i].Count; j++)
				{
					string item = table[i][j];
					values.Add(item);
				}
				break;
			}
		}
		// Pads to at least 24 entries, so the plate values are sent even when no row matches.
		for (int k = values.Count; k < 24; k++)
		{
			values.Add(string.Empty);
		}
		if (values.Count > 0)
		{
			if (plugin == null)
			{
				form.SetPlateValue(values);
			}
			else
			{
				plugin.SetPlateValue(values);
			}
		}

	}

	public void PushInsulationValues(string key)
	{
		System.Collections.Generic.List<System.Collections.Generic.List<string>> table = tables[5];
		System.Collections.Generic.List<string> values = new System.Collections.Generic.List<string>();
		int insulationFlag = -1;
		for (int i = 0; i < table.Count; i++)
		{
			if (key == table[i][1])
			{
				for (int j = 2; j < table[i].Count; j++)
				{
					// Cell 2 holds an integer flag rather than a value; only cells from 3 onward
					// are collected.
					if (j != 2)
					{
						string item = table[i][j];
						values.Add(item);
					}
					else
					{
						// int.Parse throws FormatException if this cell is not an integer.
						insulationFlag = int.Parse(table[i][j]);
					}
				}
				break;
			}
		}
		for (int k = values.Count; k < 24; k++)
		{
			values.Add(string.Empty);
		}
		// Inverts the stored flag: 0 becomes 1, and any other value, including -1 when no row
		// matched, becomes 0.
		insulationFlag = (insulationFlag != 0) ? 0 : 1;
		if (values.Count > 0)
		{
			if (plugin == null)
			{
				form.SetInsulationValues(values, insulationFlag);
			}
			else
			{
				plugin.SetInsulationValues(values, insulationFlag);
			}
		}

	}

	public void PushResistances(string key)
	{
		// Copies the matching row's cells from table 6 as strings with no padding, so nothing is
		// sent for an unknown key.
		System.Collections.Generic.List<System.Collections.Generic.List<string>> table = tables[6];
		System.Collections.Generic.List<string> values = new System.Collections.Generic.List<string>();
		for (int i = 0; i < table.Count; i++)
		{
			if (key == table[i][1])
			{
				for (int j = 2; j < table[i].Count; j++)
				{
					string item = table[i][j];
					values.Add(item);
				}
				break;
			}
		}
		if (values.Count > 0)
		{
			if (plugin == null)
			{
				form.SetResistences(values);
			}
			else
			{
				plugin.SetResistences(values);
			}
		}

	}

	/// <summary>
	/// Reverse lookup: cell 0 is matched, cell 1 is returned, and every matching row in table 0 is
	/// included, not just the first. Returns an empty list if none match.
	/// </summary>
	public System.Collections.Generic.List<string> FindValuesByKey(string key)
	{
		System.Collections.Generic.List<System.Collections.Generic.List<string>> table = tables[0];
		System.Collections.Generic.List<string> values = new System.Collections.Generic.List<string>();
		for (int i = 0; i < table.Count; i++)
		{
			if (key == table[i][0])
			{
				string item = table[i][1];
				values.Add(item);
			}
		}
		return values;
	}

	public System.Collections.Generic.List<string> BuildLocalizedKeyList()
	{
		System.Collections.Generic.List<System.Collections.Generic.List<string>> table = tables[0];
		System.Collections.Generic.List<string> keys = new System.Collections.Generic.List<string>();
		// Reads form, which only the form constructor sets; the two localized entries always head
		// the list.
		keys.Add(form.csLocalization.GetText(EmbeddedStringTable.GetString(22880)));
		keys.Add(form.csLocalization.GetText(EmbeddedStringTable.GetString(22910)));
		// Starts at 1, so row 0 of table 0 is left out.
		for (int i = 1; i < table.Count; i++)
		{
			string keyText = table[i][0];
			// Keeps first-seen order without duplicates, and also skips a cell equal to either
			// localized entry.
			if (!keys.Contains(keyText))
			{
				keys.Add(keyText);
			}
		}
		return keys;
	}
}
