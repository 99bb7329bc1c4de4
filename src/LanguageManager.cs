/*
 * Maps language-table ids to text for one language column. The first Instance access reads the
 * saved language from PlayerPrefs, defaulting to Chinese, and loads that column.
 * ChangeLanguageType saves the new choice and reloads, so every later GetValue returns text in the
 * new language. Rows come from a Resources text asset, are split by SplitCsvLine and become
 * key/value pairs through LanguageContent.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// 多语言：读取语言表 Resources/Language/Language（首列为Id，之后每种语言一列），
/// 选择的语言存于 PlayerPrefs，下次启动沿用。
/// </summary>
public class LanguageManager
{
    private const string PATH_LANGUAGE_TABLE = "Language/Language";
    private const string PREFS_KEY_LANGUAGE = "LanguageType";

    private static LanguageManager _instance;

    private Dictionary<int, string> _dicLanguage = new Dictionary<int, string>();
    private LanguageType _curLanguageType;

    public static LanguageManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LanguageManager();
                _instance.Init();
            }
            return _instance;
        }
    }

    public LanguageType CurLanguageType
    {
        get { return _curLanguageType; }
    }

    private void Init()
    {
        _curLanguageType = (LanguageType)PlayerPrefs.GetInt(PREFS_KEY_LANGUAGE, (int)LanguageType.Chinese);
        LoadLanguage();
    }

    /// <summary>
    /// 切换语言并保存选择
    /// </summary>
    public void ChangeLanguageType(LanguageType type)
    {
        _curLanguageType = type;
        PlayerPrefs.SetInt(PREFS_KEY_LANGUAGE, (int)type);
        PlayerPrefs.Save();
        LoadLanguage();
    }

    public string GetValue(int id)
    {
        string value;
        if (_dicLanguage.TryGetValue(id, out value))
        {
            return value;
        }
        // A missing id logs an error and returns the id's digits, e.g. "1005001", so the UI shows
        // something rather than null.
        Debug.LogError("语言表中没有Id:" + id);
        return id.ToString();
    }

    /// <summary>
    /// 用参数依次填入文本中的 {0}、{1}……
    /// </summary>
    public string GetValueToFormat(int id, params string[] args)
    {
        // Placeholders come from the looked-up text. A missing id formats only its digits, and
        // text with more placeholders than args makes string.Format throw.
        return string.Format(GetValue(id), args);
    }

    /// <summary>
    /// 读取当前语言那一列，跳过表头
    /// </summary>
    private void LoadLanguage()
    {
        // Cleared before each reload so no entry survives from the previous language.
        _dicLanguage.Clear();
        TextAsset asset = Resources.Load<TextAsset>(PATH_LANGUAGE_TABLE);
        // Dropping \r lets files saved with CRLF endings split cleanly on \n, with no stray \r
        // left in each row's last cell.
        string[] lines = asset.text.Replace("\r", "").Split('\n');
        // Column 0 holds the Id, so each language sits one column to the right: English (1) reads
        // column 2.
        int column = (int)_curLanguageType + 1;
        for (int i = 1; i < lines.Length; i++)
        {
            // Skips blank rows, such as the empty element a trailing newline leaves after Split.
            if (lines[i].Length == 0)
            {
                continue;
            }
            LanguageContent content = new LanguageContent(SplitCsvLine(lines[i]), column);
            // Indexer assignment, so a repeated Id keeps the later row's text instead of throwing.
            _dicLanguage[content.Key] = content.Value;
        }
    }

    /// <summary>
    /// 拆分一行CSV：引号内的逗号不分列，两个引号表示一个引号
    /// </summary>
    private static List<string> SplitCsvLine(string line)
    {
        List<string> cells = new List<string>();
        StringBuilder cell = new StringBuilder();
        bool inQuotes = false;
        for (int i = 0; i < line.Length; i++)
        {
            char c = line[i];
            if (inQuotes)
            {
                if (c == '"' && i + 1 < line.Length && line[i + 1] == '"')
                {
                    cell.Append('"');
                    i++;
                }
                else if (c == '"')
                {
                    inQuotes = false;
                }
                else
                {
                    cell.Append(c);
                }
            }
            else if (c == '"')
            {
                inQuotes = true;
            }
            else if (c == ',')
            {
                cells.Add(cell.ToString());
                cell.Length = 0;
            }
            else
            {
                cell.Append(c);
            }
        }
        // The last cell has no trailing comma, so it is added here; "a,b," yields three cells, the
        // last one empty.
        cells.Add(cell.ToString());
        return cells;
    }
}
