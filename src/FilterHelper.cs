using System;
using System.Collections.Generic;
using System.Text;
using Core;
using ExcelParser;

/// <summary>
/// Word filter over the wordfilter table: every listed word in a text is replaced by as many
/// '*', longer words first, ignoring case.
/// </summary>
public class FilterHelper : TSingleton<FilterHelper>
{
    private List<string> m_words = new List<string>();

    public void Init()
    {
        DataMgrBase<wordfilterMgr>.instance.LoadDataFile(ExcelConfig.GetPath(false), (fileName, isFinish) =>
        {
            var words = new List<string>();
            foreach (var bean in DataMgrBase<wordfilterMgr>.instance.idDataDic.Values)
            {
                string word = ((wordfilterBean)bean).Word;
                if (!string.IsNullOrEmpty(word))
                {
                    words.Add(word);
                }
            }
            words.Sort((a, b) => b.Length.CompareTo(a.Length));
            m_words = words;
        });
    }

    /// <summary>
    /// The text with its listed words masked; isFiltered tells whether any was found.
    /// </summary>
    public string Filter(string text, out bool isFiltered)
    {
        isFiltered = false;
        if (string.IsNullOrEmpty(text))
        {
            return text;
        }
        var sb = new StringBuilder(text);
        string lower = text.ToLowerInvariant();
        foreach (var word in m_words)
        {
            string w = word.ToLowerInvariant();
            int index = lower.IndexOf(w, StringComparison.Ordinal);
            while (index >= 0)
            {
                isFiltered = true;
                for (int i = 0; i < w.Length; i++)
                {
                    sb[index + i] = '*';
                }
                lower = lower.Substring(0, index) + new string('*', w.Length) + lower.Substring(index + w.Length);
                index = lower.IndexOf(w, index + w.Length, StringComparison.Ordinal);
            }
        }
        return sb.ToString();
    }
}
