/*
 * Turns worksheet rows held in FullArray into calls on whichever form or plugin created the
 * loader. FullArray is a list of sheets, each a list of rows of string cells. Cell 0 is a key,
 * cell 1 is a selection name matched against the caller's argument, and cells from 2 on carry
 * values. Each Send method reads one sheet, then converts or pads the matched values before
 * calling the setter of the same name. GetValuesByKey and GetDistinctKeys read sheet 0 and return
 * their results instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CSP=CS_Plaster_board_pre_estimation_Net_m098;

partial class SheetDataLoader
{
    /// <summary>
    /// Exactly one of frm and pr is set, by whichever constructor ran; every Send method calls frm
    /// when it is not null and otherwise pr.
    /// </summary>
    CSP.CSPlasterboardpreestimationNetm098Form frm;
    CSP.CSPlasterboardpreestimationNetm098Plugin pr;

    //This array will hold the values extracted from worksheet file into lists
    List<List<List<string>>> FullArray;
    const int totalwsnos = 10;
    const int totalrows  = 6;
    
    public SheetDataLoader(CSP.CSPlasterboardpreestimationNetm098Form frm, string filepath)
    {
        this.frm = frm;
        // The path goes to extractxlfile here, before any Send or Get method can index FullArray.
        extractxlfile(filepath);
    }
    public SheetDataLoader(CSP.CSPlasterboardpreestimationNetm098Plugin pr, string filepath)
    {
        this.pr = pr;
        extractxlfile(filepath);
    }
    public void SendBoardLayers(string selectedtab)
    {
        List<List<string>> list = FullArray[0];
        List<int> listofnumbers = new List<int>();
        string other = string.Empty;
        foreach (List<string> item in list)
        {
            // No break follows a match, so numbers from every row with this selection name are
            // collected. Each non-numeric cell overwrites other, so the last one wins: row
            // A,Tab,12,15,Std sends [12,15] with other set to Std.
            if (selectedtab != item[1])
            {
                continue;
            }
            for (int i = 2, n = item.Count; i < n; i++)
            {
                int num;
                if (int.TryParse(item[i], out num))
                {
                    listofnumbers.Add(num);
                }
                else
                {
                    other = item[i];
                }
            }
        }
        // Nothing is sent when no cell parsed as an integer, even if other was filled.
        if (listofnumbers.Count <= 0)
        {
            return;
        }
        if (this.frm != null)
        {
            frm.SetBoardLayers(listofnumbers, other);
        }
        else
        {
            pr.SetBoardLayers(listofnumbers, other);
        }
    }
    public void SendFrame2Values(string sldstgr)
    {
        List<List<string>> list = FullArray[2];
        List<double> dblArrayView = new List<double>();
        foreach (List<string> item in list)
        {
            if (sldstgr != item[1])
            {
                continue;
            }
            for (int j = 2, jn = item.Count; j < jn; j++)
            {
                double num;
                // Only the first matching row is used. An unparsable cell becomes 0.0 so later
                // values keep their positions: cells 2.5,x give [2.5, 0.0]. Parsing follows the
                // current culture's number format.
                if (double.TryParse(item[j], out num))
                {
                    dblArrayView.Add(num);
                }
                else
                {
                    dblArrayView.Add(0.0);
                }
            }
            break;
        }
        if (dblArrayView.Count <= 0)
        {
            return;
        }
        if (this.frm != null)
        {
            frm.SetFrame2Values(dblArrayView);
        }
        else
        {
            pr.SetFrame2Values(dblArrayView);
        }
    }
    public void SendProfileValues(string selectedtab)
    {
        List<List<string>> list = FullArray[3];
        List<string> lstArray = new List<string>();
        foreach (List<string> item in list)
        {
            if (selectedtab != item[1])
            {
                continue;
            }
            foreach (string str in item.Skip(2))
            {
                lstArray.Add(str);
            }
            break;
        }
        // Padding to 40 entries means the setter is still called, with 40 empty strings, when no
        // row matches; longer rows are not cut down.
        for (int i = lstArray.Count; i < 40; i++)
        {
            lstArray.Add(string.Empty);
        }
        if (lstArray.Count <= 0) return;
        if (this.frm != null) { frm.SetProfileValue(lstArray); } else { pr.SetProfileValue(lstArray); }
    }
    public void SendPlateValues(string selectedtab)
    {
        List<List<string>> list = FullArray[4];
        List<string> lstArray = new List<string>();
        foreach (List<string> item in list)
        {
            if (selectedtab != item[1])
            {
                continue;
            }
            foreach (string str in item.Skip(2))
            {
                lstArray.Add(str);
            }
            break;
        }
        // The same scheme with 24 entries: a row with values a,b gives a, b and 22 empty strings.
        for (int i = lstArray.Count; i < 24; i++)
        {
            lstArray.Add(string.Empty);
        }
        if (lstArray.Count <= 0) return;
        if (this.frm != null) { frm.SetPlateValue(lstArray); } else { pr.SetPlateValue(lstArray); }
    }

    public void SendInsulationValues(string selectedtab)
    {
        List<List<string>> list = FullArray[5];
        List<string> lstArray = new List<string>();
        int num1 = -1;
        foreach (List<string> item in list)
        {
            if (selectedtab != item[1])
            {
                continue;
            }
            for (int j = 2, jn = item.Count; j < jn; j += 1)
            {
                if (j == 2)
                {
                    // Cell 2 is a flag rather than a value, and the values start at cell 3.
                    // int.Parse throws FormatException if the flag is not an integer.
                    num1 = int.Parse(item[j]);
                }
                else
                {
                    string str = item[j];
                    lstArray.Add(str);
                }
            }
            break;
        }
        for (int i = lstArray.Count; i < 24; i++)
        {
            lstArray.Add(string.Empty);
        }
        if (lstArray.Count <= 0)
        {
            return;
        }
        int num2;
        // num2 inverts the flag: 0 becomes 1, and any other value, including -1 when no row
        // matched, becomes 0.
        if (num1 == 0)
        {
            num2 = 1;
        }
        else
        {
            num2 = 0;
        }
        if (this.frm != null) { frm.SetInsulationValues(lstArray, num2); } else { pr.SetInsulationValues(lstArray, num2); }
    }
    public void SendResistences(string selectedtab)
    {
        List<List<string>> list = FullArray[6];
        List<string> lstArray = new List<string>();
        foreach (List<string> item in list)
        {
            if (selectedtab != item[1])
            {
                continue;
            }
            for (int i = 2; i < item.Count; i++)
            {
                string str = item[i];
                lstArray.Add(str);
            }
            break;
        }
        // Returns without a call when no row matches or the row has no cells past the selection
        // name.
        if (lstArray.Count <= 0)
        {
            return;
        }
        // No padding is applied, so the list length follows the row.
        if (this.frm != null) { frm.SetResistences(lstArray); } else { pr.SetResistences(lstArray); }
    }
    public List<string> GetValuesByKey(string sldstr)
    {
        List<string> strArrayView = new List<string>();
        List<List<string>> list = FullArray[0];
        foreach (List<string> item in list)
        {
            // Every matching row adds its cell 1, so duplicates are kept and the sheet's first row
            // is searched too.
            if (sldstr != item[0])
            {
                continue;
            }
            strArrayView.Add(item[1]);
        }
        return strArrayView;
    }
    public List<string> GetDistinctKeys()
    {
        List<List<string>> list = FullArray[0];
        List<string> lstArray = new List<string>();
        // Starting at 1 skips the sheet's first row. Keys keep first-seen order, and Contains
        // makes this quadratic in the number of rows.
        for (int i = 1; i < list.Count; i++)
        {
            List<string> list1 = list[i];
            string str = list1[0];
            if (lstArray.Contains(str))
            {
                continue;
            }
            lstArray.Add(str);
        }
        return lstArray;
    }
}
