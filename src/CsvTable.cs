/*
 * Loads a TextAsset from Resources, removes carriage returns, and splits each non-blank line after
 * the header on every comma, with no quoting.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 读 Resources 里的 CSV 表：第一行是表头，跳过；空行跳过。
/// </summary>
public static class CsvTable
{
    public static List<string[]> Read(string path)
    {
        List<string[]> rows = new List<string[]>();
        TextAsset asset = (TextAsset)Resources.Load(path);
        string[] lines = asset.text.Replace("\r", "").Split('\n');
        for (int i = 1; i < lines.Length; i++)
        {
            if (lines[i].Trim().Length > 0)
            {
                rows.Add(lines[i].Split(','));
            }
        }
        return rows;
    }
}
