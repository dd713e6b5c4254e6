/// <summary>
/// Holds one word-table row, filling ID from column 0 and Word from column 1 of the split row.
/// </summary>
public class WordBean : ExcelParser.DataBeanBase {
    public int ID {
        get; private set;
    }
    public string Word {
        get; private set;
    }
    public override void _init_2(string[] falColdumns) {
        ID = ExcelParser.ReadTable.ReadInt(falColdumns[0]);
        Word = ExcelParser.ReadTable.ReadString(falColdumns[1]);
    }
}
