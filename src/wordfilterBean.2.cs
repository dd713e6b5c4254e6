/// <summary>
/// Holds one word-filter row with an integer ID, a word and its similar word.
/// </summary>
public class wordfilterBean : ExcelParser.DataBeanBase {
    public int ID {
        get; private set;
    }
    public string Word {
        get; private set;
    }
    public string SimilarWord {
        get; private set;
    }
    public override void _init_4(string[] falColdumns) {
        ID = ExcelParser.ReadTable.ReadInt(falColdumns[0]);
        Word = ExcelParser.ReadTable.ReadString(falColdumns[1]);
        // Column 2 fills SimilarWord, so each row needs at least three entries.
        SimilarWord = ExcelParser.ReadTable.ReadString(falColdumns[2]);
    }
}
