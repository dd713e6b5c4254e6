using ExcelParser;

/// <summary>
/// Holds one row of word training data and implements IDataBean. It has ID, PlayID and Times, two
/// Option ints, nine Qusetion ints and three strings for background and play icon names. Every
/// property is a plain get/set over a private field, with no validation or derived values.
/// </summary>
public class word_trainBean : IDataBean
{
    /// <summary>
    /// The int fields default to 0 until set, so a row built without a value for one of them reads
    /// 0 rather than failing.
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
    /// Option1 and Option2 are independent ints; nothing here relates them to the Qusetion values
    /// or limits their range.
    /// </summary>
    private int option1;
    public int Option1
    {
        set
        {
            option1 =  value;
        } 
        get
        {
            return  option1;
        } 
    }
    private int option2;
    public int Option2
    {
        set
        {
            option2 =  value;
        } 
        get
        {
            return  option2;
        } 
    }
    /// <summary>
    /// Qusetion1 to Qusetion9 are nine separate fields, not a collection, so code that walks them
    /// must name each property; adding a tenth means adding a new field and property.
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
    private int qusetion4;
    public int Qusetion4
    {
        set
        {
            qusetion4 =  value;
        } 
        get
        {
            return  qusetion4;
        } 
    }
    private int qusetion5;
    public int Qusetion5
    {
        set
        {
            qusetion5 =  value;
        } 
        get
        {
            return  qusetion5;
        } 
    }
    private int qusetion6;
    public int Qusetion6
    {
        set
        {
            qusetion6 =  value;
        } 
        get
        {
            return  qusetion6;
        } 
    }
    private int qusetion7;
    public int Qusetion7
    {
        set
        {
            qusetion7 =  value;
        } 
        get
        {
            return  qusetion7;
        } 
    }
    private int qusetion8;
    public int Qusetion8
    {
        set
        {
            qusetion8 =  value;
        } 
        get
        {
            return  qusetion8;
        } 
    }
    private int qusetion9;
    public int Qusetion9
    {
        set
        {
            qusetion9 =  value;
        } 
        get
        {
            return  qusetion9;
        } 
    }
    /// <summary>
    /// The string properties read as null until set, and this class does not check them for empty
    /// or duplicate values.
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
    /// <summary>
    /// PlayIcon and PlayIconABname are stored separately; setting one leaves the other unchanged.
    /// </summary>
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
