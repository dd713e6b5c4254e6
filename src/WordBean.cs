/*
 * Holds one word record in eight get/set properties over private fields: four ints and four
 * strings. It implements the ExcelParser IDataBean interface, which is the type the table
 * managers' base lookups return.
 */
using ExcelParser;

public class WordBean : IDataBean
{
    /// <summary>
    /// Until a setter runs, the int fields read as 0 and the string fields as null.
    /// </summary>
    private int wordID;
    /// <summary>
    /// Each setter only stores the value and each getter only returns it, with no validation or
    /// conversion, so a read returns exactly the last value written.
    /// </summary>
    public int WordID
    {
        set
        {
            wordID =  value;
        } 
        get
        {
            return  wordID;
        } 
    }
    private string wordText;
    public string WordText
    {
        set
        {
            wordText =  value;
        } 
        get
        {
            return  wordText;
        } 
    }
    private int playID;
    public int PlayID
    {
        set
        {
            playID =  value;
        } 
        get
        {
            return  playID;
        } 
    }
    private int map;
    public int Map
    {
        set
        {
            map =  value;
        } 
        get
        {
            return  map;
        } 
    }
    private string wordPicture;
    public string WordPicture
    {
        set
        {
            wordPicture =  value;
        } 
        get
        {
            return  wordPicture;
        } 
    }
    private string picture_Abname;
    public string Picture_Abname
    {
        set
        {
            picture_Abname =  value;
        } 
        get
        {
            return  picture_Abname;
        } 
    }
    private string wordVoice;
    public string WordVoice
    {
        set
        {
            wordVoice =  value;
        } 
        get
        {
            return  wordVoice;
        } 
    }
    private string voice_Abname;
    public string Voice_Abname
    {
        set
        {
            voice_Abname =  value;
        } 
        get
        {
            return  voice_Abname;
        } 
    }
}
