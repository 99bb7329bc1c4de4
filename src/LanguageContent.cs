/*
 * Holds one localisation entry built from a table row: column 0 is parsed as the integer key and
 * the column at index gives the text.
 */
using UnityEngine;
using System.Collections.Generic;


public class LanguageContent
{
    public int Key;
    public string Value;

    public LanguageContent(List<string> rowData, int index)
    {
        FormatLanguageData(rowData, index);
    }


    public void FormatLanguageData(List<string> rowData, int index)
    {
        Key = int.Parse(rowData[0]);
        // Turns each two-character backslash-n sequence stored in the table into a real line
        // break; int.Parse above throws on a non-numeric key.
        Value = rowData[index].Replace("\\n", "\n");
    }
}
