/*
 * Holds one row of whac-a-mole word data and implements IDataBean. It has ID and PlayID, a Times
 * count, two QuestionWord ints, three Qusetion ints and three strings for background and play icon
 * names. Every property is a plain get/set over its own private field.
 */
using ExcelParser;

public class Word_WhacAMoleBean : IDataBean
{
    /// <summary>
    /// Unset int fields read as 0, so an ID of 0 cannot be told apart from a row that never set its
    /// ID.
    /// </summary>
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
    private int times;
    public int Times
    {
        set
        {
            times =  value;
        } 
        get
        {
            return  times;
        } 
    }
    /// <summary>
    /// QuestionWord1 and QuestionWord2 are plain ints, and this class does not check them against
    /// any other table.
    /// </summary>
    private int questionWord1;
    public int QuestionWord1
    {
        set
        {
            questionWord1 =  value;
        } 
        get
        {
            return  questionWord1;
        } 
    }
    private int questionWord2;
    public int QuestionWord2
    {
        set
        {
            questionWord2 =  value;
        } 
        get
        {
            return  questionWord2;
        } 
    }
    /// <summary>
    /// The three Qusetion values are separate fields rather than an array, so changing how many
    /// there are means adding or removing a field and its property.
    /// </summary>
    private int qusetion1;
    public int Qusetion1
    {
        set
        {
            qusetion1 =  value;
        } 
        get
        {
            return  qusetion1;
        } 
    }
    private int qusetion2;
    public int Qusetion2
    {
        set
        {
            qusetion2 =  value;
        } 
        get
        {
            return  qusetion2;
        } 
    }
    private int qusetion3;
    public int Qusetion3
    {
        set
        {
            qusetion3 =  value;
        } 
        get
        {
            return  qusetion3;
        } 
    }
    /// <summary>
    /// The three string properties stay null until set and accept any value, including an empty
    /// string.
    /// </summary>
    private string backgroundABname;
    public string BackgroundABname
    {
        set
        {
            backgroundABname =  value;
        } 
        get
        {
            return  backgroundABname;
        } 
    }
    private string playIcon;
    public string PlayIcon
    {
        set
        {
            playIcon =  value;
        } 
        get
        {
            return  playIcon;
        } 
    }
    private string playIconABname;
    public string PlayIconABname
    {
        set
        {
            playIconABname =  value;
        } 
        get
        {
            return  playIconABname;
        } 
    }
}
