/*
 * Holds one row of word filter data: an int ID and a string Word, both plain get/set properties
 * over private fields. Word reads as null until set.
 */
using ExcelParser;

public class wordfilterBean : IDataBean
{
    private int iD;
    public int ID
    {
        set
        {
            iD =  value;
        } 
        get
        {
            return  iD;
        } 
    }
    private string word;
    public string Word
    {
        set
        {
            word =  value;
        } 
        get
        {
            return  word;
        } 
    }
}
