/*
 * Holds the connection plug-in's dialog values as public fields, which the plug-in framework fills
 * from the dialog attribute named in each StructuresField. The fields fall into groups: the layout
 * of the stations, the wall and slab joint, the slab cuts, the weld, and four tabs whose fields
 * come in rows. The class has no behaviour of its own. Readers take the fields as they stand, so a
 * field the dialog leaves empty holds the host's empty value rather than 0, and a reader must
 * check for it before use.
 */
using Tekla.Structures.Plugins;

namespace CS_Parts_connection_Net_m071
{
    /// <summary>
    /// The plug-in's dialog values, each field bound by its StructuresField name. The tabs with rows
    /// (details, parts, seams, items) have one field per row, numbered 1 to 3; StructuresDataPlugin
    /// gathers them into arrays. The original attribute names are not in the project.
    /// </summary>
    public class StructuresData
    {
        // Layout of the stations along the edge
        [StructuresField("locationSystem")] public int locationSystem;
        /// <summary>
        /// Choices are ints and distances are doubles. A field's type has to match the kind of
        /// value its dialog attribute stores, or the framework cannot fill it.
        /// </summary>
        [StructuresField("leftRight")] public int leftRight;
        [StructuresField("distStart")] public double distStart;
        [StructuresField("distEnd")] public double distEnd;
        [StructuresField("numberExtraDet")] public int numberExtraDet;
        /// <summary>
        /// Unlike distStart and distEnd, these distances are strings. A reader gets the dialog text
        /// itself, must turn it into numbers, and should guard against null.
        /// </summary>
        [StructuresField("extraDistStart")] public string extraDistStart;
        [StructuresField("extraDistEnd")] public string extraDistEnd;
        /// <summary>
        /// Two lists kept as separate texts; nothing in this class links them to each other or
        /// checks their length.
        /// </summary>
        [StructuresField("distanceList1")] public string distanceList1;
        [StructuresField("distanceList2")] public string distanceList2;
        /// <summary>
        /// The count of distribution lines is an int, but their offsets are one text in
        /// distribLineOffset, so nothing here ties the number of offsets in that text to this
        /// count.
        /// </summary>
        [StructuresField("distribLineNumber")] public int distribLineNumber;
        [StructuresField("distribLineOffset")] public string distribLineOffset;
        [StructuresField("topOffsetVal")] public double topOffsetVal;
        [StructuresField("jointDisVal")] public double jointDisVal;
        /// <summary>
        /// Two int switches; which value means on is settled by the code that reads them.
        /// </summary>
        [StructuresField("interSwitch")] public int interSwitch;
        [StructuresField("distriSwitch")] public int distriSwitch;

        // Joint between wall and slab
        [StructuresField("ccpjName")] public string ccpjName;
        /// <summary>
        /// Rotation and file come in pairs with the suffixes 1 and 2, while ccpjName, ccpjAppNr and
        /// ccpjNr appear only once.
        /// </summary>
        [StructuresField("ccpjRotation1")] public int ccpjRotation1;
        [StructuresField("ccpjFile1")] public string ccpjFile1;
        [StructuresField("ccpjAppNr")] public int ccpjAppNr;
        [StructuresField("ccpjNr")] public int ccpjNr;
        [StructuresField("ccpjRotation2")] public int ccpjRotation2;
        [StructuresField("ccpjFile2")] public string ccpjFile2;

        // Slab cuts: fitting or cut plane, notches (ht, hb) and the extra cuts at the stations
        [StructuresField("cutsCB1")] public int cutsCB1;
        /// <summary>
        /// cutsCB1 to cutsCB10 are ten separate int fields, not an array, so a reader that goes
        /// over them has to name each one.
        /// </summary>
        [StructuresField("cutsCB2")] public int cutsCB2;
        [StructuresField("cutsCB3")] public int cutsCB3;
        [StructuresField("cutsCB4")] public int cutsCB4;
        [StructuresField("cutsCB5")] public int cutsCB5;
        [StructuresField("cutsCB6")] public int cutsCB6;
        [StructuresField("cutsCB7")] public int cutsCB7;
        [StructuresField("cutsCB8")] public int cutsCB8;
        [StructuresField("cutsCB9")] public int cutsCB9;
        [StructuresField("cutsCB10")] public int cutsCB10;
        /// <summary>
        /// offs1 to offs3 are three separate doubles, each bound by its own attribute name.
        /// </summary>
        [StructuresField("offs1")] public double offs1;
        [StructuresField("offs2")] public double offs2;
        [StructuresField("offs3")] public double offs3;
        /// <summary>
        /// ht and hb keep their short names because each field is bound by this exact string.
        /// </summary>
        [StructuresField("ht")] public double ht;
        [StructuresField("hb")] public double hb;
        /// <summary>
        /// Cut sizes stored as doubles. One the dialog leaves unset holds the host's empty double
        /// until a reader checks it.
        /// </summary>
        [StructuresField("cutsBvalue")] public double cutsBvalue;
        [StructuresField("cutsBLvalue")] public double cutsBLvalue;
        [StructuresField("cutsBRvalue")] public double cutsBRvalue;
        [StructuresField("cutsB2value")] public double cutsB2value;
        [StructuresField("cutsHT2value")] public double cutsHT2value;
        [StructuresField("cutsHT2value2")] public double cutsHT2value2;
        /// <summary>
        /// These are bound by their own names, and nothing in this class relates them to offs1 to
        /// offs3.
        /// </summary>
        [StructuresField("cutsOffset4")] public double cutsOffset4;
        [StructuresField("cutsOffset5")] public double cutsOffset5;

        // Weld that joins created parts to their target part
        [StructuresField("weldSizeAbove")] public double weldSizeAbove;
        /// <summary>
        /// Both sizes are doubles, so a blank one holds the host's empty value like the other
        /// doubles.
        /// </summary>
        [StructuresField("weldSizeBelow")] public double weldSizeBelow;

        // Details tab
        [StructuresField("ccpdName1")] public string ccpdName1; [StructuresField("ccpdName2")] public string ccpdName2; [StructuresField("ccpdName3")] public string ccpdName3;
        /// <summary>
        /// Each line of a tab holds one column for rows 1, 2 and 3 side by side. Adding a row means
        /// adding a field to every line of that tab, with the attribute string matching the dialog.
        /// </summary>
        [StructuresField("ccpdFile1")] public string ccpdFile1; [StructuresField("ccpdFile2")] public string ccpdFile2; [StructuresField("ccpdFile3")] public string ccpdFile3;
        /// <summary>
        /// Creation position, connection target and version are int choices; what the numbers mean
        /// lies with the dialog and the code that reads them.
        /// </summary>
        [StructuresField("ccpdCreatePos1")] public int ccpdCreatePos1; [StructuresField("ccpdCreatePos2")] public int ccpdCreatePos2; [StructuresField("ccpdCreatePos3")] public int ccpdCreatePos3;
        [StructuresField("ccpdConTo1")] public int ccpdConTo1; [StructuresField("ccpdConTo2")] public int ccpdConTo2; [StructuresField("ccpdConTo3")] public int ccpdConTo3;
        [StructuresField("ccpdVer1")] public int ccpdVer1; [StructuresField("ccpdVer2")] public int ccpdVer2; [StructuresField("ccpdVer3")] public int ccpdVer3;
        /// <summary>
        /// This rotation takes a double, while ccppRotation1 to 3 in the parts tab take an int.
        /// </summary>
        [StructuresField("ccpdCbVerRot1")] public double ccpdCbVerRot1; [StructuresField("ccpdCbVerRot2")] public double ccpdCbVerRot2; [StructuresField("ccpdCbVerRot3")] public double ccpdCbVerRot3;
        [StructuresField("ccpdPos1")] public int ccpdPos1; [StructuresField("ccpdPos2")] public int ccpdPos2; [StructuresField("ccpdPos3")] public int ccpdPos3;
        /// <summary>
        /// One horizontal offset per row, stored as a double.
        /// </summary>
        [StructuresField("ccpdHOffset1")] public double ccpdHOffset1; [StructuresField("ccpdHOffset2")] public double ccpdHOffset2; [StructuresField("ccpdHOffset3")] public double ccpdHOffset3;
        /// <summary>
        /// The details tab ends with orientation. The parts and seams tabs put direction fields in
        /// this place and add more columns, so the three tabs do not share one layout.
        /// </summary>
        [StructuresField("ccpdOrientation1")] public int ccpdOrientation1; [StructuresField("ccpdOrientation2")] public int ccpdOrientation2; [StructuresField("ccpdOrientation3")] public int ccpdOrientation3;

        // Parts (custom components) tab
        [StructuresField("ccppName1")] public string ccppName1; [StructuresField("ccppName2")] public string ccppName2; [StructuresField("ccppName3")] public string ccppName3;
        /// <summary>
        /// The parts tab repeats the first columns of the details tab, in the same order and with
        /// the same types, under the ccpp prefix.
        /// </summary>
        [StructuresField("ccppFile1")] public string ccppFile1; [StructuresField("ccppFile2")] public string ccppFile2; [StructuresField("ccppFile3")] public string ccppFile3;
        [StructuresField("ccppCreatePos1")] public int ccppCreatePos1; [StructuresField("ccppCreatePos2")] public int ccppCreatePos2; [StructuresField("ccppCreatePos3")] public int ccppCreatePos3;
        [StructuresField("ccppConTo1")] public int ccppConTo1; [StructuresField("ccppConTo2")] public int ccppConTo2; [StructuresField("ccppConTo3")] public int ccppConTo3;
        [StructuresField("ccppVer1")] public int ccppVer1; [StructuresField("ccppVer2")] public int ccppVer2; [StructuresField("ccppVer3")] public int ccppVer3;
        [StructuresField("ccppCbVerRot1")] public double ccppCbVerRot1; [StructuresField("ccppCbVerRot2")] public double ccppCbVerRot2; [StructuresField("ccppCbVerRot3")] public double ccppCbVerRot3;
        [StructuresField("ccppPos1")] public int ccppPos1; [StructuresField("ccppPos2")] public int ccppPos2; [StructuresField("ccppPos3")] public int ccppPos3;
        [StructuresField("ccppHOffset1")] public double ccppHOffset1; [StructuresField("ccppHOffset2")] public double ccppHOffset2; [StructuresField("ccppHOffset3")] public double ccppHOffset3;
        /// <summary>
        /// Direction, rotation and connection are ints in each row. This rotation is an int, unlike
        /// ccppCbVerRot, which is a double.
        /// </summary>
        [StructuresField("ccppDirection1")] public int ccppDirection1; [StructuresField("ccppDirection2")] public int ccppDirection2; [StructuresField("ccppDirection3")] public int ccppDirection3;
        [StructuresField("ccppRotation1")] public int ccppRotation1; [StructuresField("ccppRotation2")] public int ccppRotation2; [StructuresField("ccppRotation3")] public int ccppRotation3;
        [StructuresField("ccppConnection1")] public int ccppConnection1; [StructuresField("ccppConnection2")] public int ccppConnection2; [StructuresField("ccppConnection3")] public int ccppConnection3;
        /// <summary>
        /// Three mirror columns with one int per row; whether a value turns mirroring on depends on
        /// what the reader compares it with.
        /// </summary>
        [StructuresField("mirrorCcpp1")] public int mirrorCcpp1; [StructuresField("mirrorCcpp2")] public int mirrorCcpp2; [StructuresField("mirrorCcpp3")] public int mirrorCcpp3;
        [StructuresField("mirrorDirCcpp1")] public int mirrorDirCcpp1; [StructuresField("mirrorDirCcpp2")] public int mirrorDirCcpp2; [StructuresField("mirrorDirCcpp3")] public int mirrorDirCcpp3;
        [StructuresField("mirrorRotCcpp1")] public int mirrorRotCcpp1; [StructuresField("mirrorRotCcpp2")] public int mirrorRotCcpp2; [StructuresField("mirrorRotCcpp3")] public int mirrorRotCcpp3;

        // Seams tab
        [StructuresField("ccpsName1")] public string ccpsName1; [StructuresField("ccpsName2")] public string ccpsName2; [StructuresField("ccpsName3")] public string ccpsName3;
        /// <summary>
        /// The seams tab has no ConTo column, unlike the details and parts tabs.
        /// </summary>
        [StructuresField("ccpsFile1")] public string ccpsFile1; [StructuresField("ccpsFile2")] public string ccpsFile2; [StructuresField("ccpsFile3")] public string ccpsFile3;
        [StructuresField("ccpsCreatePos1")] public int ccpsCreatePos1; [StructuresField("ccpsCreatePos2")] public int ccpsCreatePos2; [StructuresField("ccpsCreatePos3")] public int ccpsCreatePos3;
        [StructuresField("ccpsVer1")] public int ccpsVer1; [StructuresField("ccpsVer2")] public int ccpsVer2; [StructuresField("ccpsVer3")] public int ccpsVer3;
        [StructuresField("ccpsCbVerRot1")] public double ccpsCbVerRot1; [StructuresField("ccpsCbVerRot2")] public double ccpsCbVerRot2; [StructuresField("ccpsCbVerRot3")] public double ccpsCbVerRot3;
        [StructuresField("ccpsPos1")] public int ccpsPos1; [StructuresField("ccpsPos2")] public int ccpsPos2; [StructuresField("ccpsPos3")] public int ccpsPos3;
        [StructuresField("ccpsHOffset1")] public double ccpsHOffset1; [StructuresField("ccpsHOffset2")] public double ccpsHOffset2; [StructuresField("ccpsHOffset3")] public double ccpsHOffset3;
        [StructuresField("ccpsDirection1")] public int ccpsDirection1; [StructuresField("ccpsDirection2")] public int ccpsDirection2; [StructuresField("ccpsDirection3")] public int ccpsDirection3;
        /// <summary>
        /// The up direction is the last seams column and appears in no other tab.
        /// </summary>
        [StructuresField("ccpsUpdir1")] public int ccpsUpdir1; [StructuresField("ccpsUpdir2")] public int ccpsUpdir2; [StructuresField("ccpsUpdir3")] public int ccpsUpdir3;

        // Items tab
        [StructuresField("itemShape1")] public string itemShape1; [StructuresField("itemShape2")] public string itemShape2; [StructuresField("itemShape3")] public string itemShape3;
        /// <summary>
        /// Shape, material, name and class are each passed as the dialog text for that row.
        /// </summary>
        [StructuresField("itemMaterial1")] public string itemMaterial1; [StructuresField("itemMaterial2")] public string itemMaterial2; [StructuresField("itemMaterial3")] public string itemMaterial3;
        [StructuresField("itemName1")] public string itemName1; [StructuresField("itemName2")] public string itemName2; [StructuresField("itemName3")] public string itemName3;
        [StructuresField("itemClass1")] public string itemClass1; [StructuresField("itemClass2")] public string itemClass2; [StructuresField("itemClass3")] public string itemClass3;
        /// <summary>
        /// Prefix and number pairs, with the prefix as a string and the number as an int: first for
        /// parts, then for assemblies below.
        /// </summary>
        [StructuresField("itemPartPrefix1")] public string itemPartPrefix1; [StructuresField("itemPartPrefix2")] public string itemPartPrefix2; [StructuresField("itemPartPrefix3")] public string itemPartPrefix3;
        [StructuresField("itemPartNumber1")] public int itemPartNumber1; [StructuresField("itemPartNumber2")] public int itemPartNumber2; [StructuresField("itemPartNumber3")] public int itemPartNumber3;
        [StructuresField("itemAssmPrefix1")] public string itemAssmPrefix1; [StructuresField("itemAssmPrefix2")] public string itemAssmPrefix2; [StructuresField("itemAssmPrefix3")] public string itemAssmPrefix3;
        [StructuresField("itemAssmNumber1")] public int itemAssmNumber1; [StructuresField("itemAssmNumber2")] public int itemAssmNumber2; [StructuresField("itemAssmNumber3")] public int itemAssmNumber3;
        /// <summary>
        /// Placement columns: creation position and connection target are ints, and the vertical
        /// and horizontal positions each pair an int choice with a double offset.
        /// </summary>
        [StructuresField("itemCreatePos1")] public int itemCreatePos1; [StructuresField("itemCreatePos2")] public int itemCreatePos2; [StructuresField("itemCreatePos3")] public int itemCreatePos3;
        [StructuresField("itemConnectTo1")] public int itemConnectTo1; [StructuresField("itemConnectTo2")] public int itemConnectTo2; [StructuresField("itemConnectTo3")] public int itemConnectTo3;
        [StructuresField("itemVertPos1")] public int itemVertPos1; [StructuresField("itemVertPos2")] public int itemVertPos2; [StructuresField("itemVertPos3")] public int itemVertPos3;
        [StructuresField("itemVertOffset1")] public double itemVertOffset1; [StructuresField("itemVertOffset2")] public double itemVertOffset2; [StructuresField("itemVertOffset3")] public double itemVertOffset3;
        [StructuresField("itemHorPos1")] public int itemHorPos1; [StructuresField("itemHorPos2")] public int itemHorPos2; [StructuresField("itemHorPos3")] public int itemHorPos3;
        [StructuresField("itemHorOffset1")] public double itemHorOffset1; [StructuresField("itemHorOffset2")] public double itemHorOffset2; [StructuresField("itemHorOffset3")] public double itemHorOffset3;
        /// <summary>
        /// Direction, rotation and connection are ints in each row.
        /// </summary>
        [StructuresField("itemDirection1")] public int itemDirection1; [StructuresField("itemDirection2")] public int itemDirection2; [StructuresField("itemDirection3")] public int itemDirection3;
        [StructuresField("itemRotation1")] public int itemRotation1; [StructuresField("itemRotation2")] public int itemRotation2; [StructuresField("itemRotation3")] public int itemRotation3;
        [StructuresField("itemConnection1")] public int itemConnection1; [StructuresField("itemConnection2")] public int itemConnection2; [StructuresField("itemConnection3")] public int itemConnection3;
        [StructuresField("mirrorItem1")] public int mirrorItem1; [StructuresField("mirrorItem2")] public int mirrorItem2; [StructuresField("mirrorItem3")] public int mirrorItem3;
        [StructuresField("mirrorDirItem1")] public int mirrorDirItem1; [StructuresField("mirrorDirItem2")] public int mirrorDirItem2; [StructuresField("mirrorDirItem3")] public int mirrorDirItem3;
        /// <summary>
        /// mirrorRorItem1 to 3 keep this spelling because the binding goes by the exact attribute
        /// string. If the string changed, the field would no longer be filled from the attribute it
        /// names now.
        /// </summary>
        [StructuresField("mirrorRorItem1")] public int mirrorRorItem1; [StructuresField("mirrorRorItem2")] public int mirrorRorItem2; [StructuresField("mirrorRorItem3")] public int mirrorRorItem3;
    }
}
