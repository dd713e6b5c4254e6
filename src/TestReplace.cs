using System.IO;
using UnityEngine;

public class TestReplace : MonoBehaviour
{
    string filePath = string.Empty;
    string replaceStringPath = string.Empty;
    string newStringPath = string.Empty;

    void Start()
    {
        string path = Application.dataPath + "/Tools/Packager/Editor/XCode/HomeIndicator/";
        filePath = path + "UnityViewControllerBase+iOS.mm";
        replaceStringPath = path + "ReplaceForHomeIndicator-Old.txt";
        newStringPath = path + "ReplaceForHomeIndicator-New.txt";
        Debug.LogError(path);

        string oldTxt = "- (UIRectEdge)preferredScreenEdgesDeferringSystemGestures";
        // The new text uses CRLF line breaks and keeps the original signature line.
        string newTxt = "- (UIRectEdge)preferredScreenEdgesDeferringSystemGestures\r\n{\r\n    return UIRectEdgeAll; \r\n}\r\n        ";
        // 18 is the number of line breaks after the signature to skip, which drops the old method
        // body.
        Replace(oldTxt,18, newTxt);
    }


    /// <summary>
    /// Replaces from the first match of oldText up to the given count of line breaks after it; does
    /// nothing if oldText is absent or newText is already there.
    /// </summary>
    public void Replace(string oldText, int line, string newText)
    {
        StreamReader sr = new StreamReader(filePath);
        string fileContent = sr.ReadToEnd();

        sr.Close();

        // An already patched file holds newText, whose first line is oldText again.
        if (fileContent.Contains(newText))
        {
            return;
        }

        int i = fileContent.IndexOf(oldText);
        if (i == -1)
        {
            Debug.LogError(filePath + " not found sign in " + oldText);
            return;
        }
        int pos = i + oldText.Length;
        for (int j = 0; j < line; j++)
        {
            var item = "\n";
            int find = fileContent.IndexOf(item, pos);
            find = find + item.Length;
            pos = find;
        }

        // The result is the text before the match, a newline, newText, a newline and the rest
        // after pos.
        fileContent = fileContent.Substring(0, i) + "\n" + newText + "\n" + fileContent.Substring(pos);

        // Rewrites the same file; newText begins with oldText, which is why a file that already
        // holds newText is left as it is above.
        StreamWriter sw = new StreamWriter(filePath);
        sw.Write(fileContent);
        sw.Close();
    }

}
