/// <summary>
/// Holds one topic row as get/set properties over private fields, with no validation or conversion.
/// It mixes an int ID with string AnimalID and WordID, and pairs several string values with an
/// Abname partner. It also carries an int Map, a string Position, float UI placement and scale,
/// three int creature slots, three int practice values and an int AssetModule. Ints and floats read
/// 0 and strings read null until assigned.
/// </summary>
public class TopicBean : ExcelParser.IDataBean
{
    private int iD;
    public int ID
    {
        get { return this.iD; }
        set { this.iD = value; }
    }

    /// <summary>
    /// AnimalID and WordID are strings even though ID is an int, so they are returned as raw text.
    /// </summary>
    private string animalID;
    public string AnimalID
    {
        get { return this.animalID; }
        set { this.animalID = value; }
    }

    private string wordID;
    public string WordID
    {
        get { return this.wordID; }
        set { this.wordID = value; }
    }

    private string background;
    public string Background
    {
        get { return this.background; }
        set { this.background = value; }
    }

    /// <summary>
    /// Background, VideoBg, Icon and VideoPicture each have an Abname partner. IconAbname is
    /// declared before Icon, the reverse of the other pairs.
    /// </summary>
    private string backgroundABname;
    public string BackgroundABname
    {
        get { return this.backgroundABname; }
        set { this.backgroundABname = value; }
    }

    private string videoBg;
    public string VideoBg
    {
        get { return this.videoBg; }
        set { this.videoBg = value; }
    }

    private string videoBgABname;
    public string VideoBgABname
    {
        get { return this.videoBgABname; }
        set { this.videoBgABname = value; }
    }

    private int precondition;
    public int Precondition
    {
        get { return this.precondition; }
        set { this.precondition = value; }
    }

    private int knowledgeSort;
    public int KnowledgeSort
    {
        get { return this.knowledgeSort; }
        set { this.knowledgeSort = value; }
    }

    private string iconAbname;
    public string IconAbname
    {
        get { return this.iconAbname; }
        set { this.iconAbname = value; }
    }

    private string icon;
    public string Icon
    {
        get { return this.icon; }
        set { this.icon = value; }
    }

    private int map;
    public int Map
    {
        get { return this.map; }
        set { this.map = value; }
    }

    /// <summary>
    /// Position is a single string, while UIPositionX and UIPositionY are separate floats.
    /// </summary>
    private string position;
    public string Position
    {
        get { return this.position; }
        set { this.position = value; }
    }

    private float uIPositionX;
    public float UIPositionX
    {
        get { return this.uIPositionX; }
        set { this.uIPositionX = value; }
    }

    private float uIPositionY;
    public float UIPositionY
    {
        get { return this.uIPositionY; }
        set { this.uIPositionY = value; }
    }

    private float uIScale;
    public float UIScale
    {
        get { return this.uIScale; }
        set { this.uIScale = value; }
    }

    private string uIBgIcon;
    public string UIBgIcon
    {
        get { return this.uIBgIcon; }
        set { this.uIBgIcon = value; }
    }

    /// <summary>
    /// Creature1 to Creature3 are three fixed int slots. An unset slot reads 0, the same as an
    /// explicit 0.
    /// </summary>
    private int creature1;
    public int Creature1
    {
        get { return this.creature1; }
        set { this.creature1 = value; }
    }

    private int creature2;
    public int Creature2
    {
        get { return this.creature2; }
        set { this.creature2 = value; }
    }

    private int creature3;
    public int Creature3
    {
        get { return this.creature3; }
        set { this.creature3 = value; }
    }

    private string videoPicture;
    public string VideoPicture
    {
        get { return this.videoPicture; }
        set { this.videoPicture = value; }
    }

    private string pictureAbname;
    public string PictureAbname
    {
        get { return this.pictureAbname; }
        set { this.pictureAbname = value; }
    }

    /// <summary>
    /// NamePractice, AppearancePractice and FoodPractice are ints stored independently of one
    /// another.
    /// </summary>
    private int namePractice;
    public int NamePractice
    {
        get { return this.namePractice; }
        set { this.namePractice = value; }
    }

    private int appearancePractice;
    public int AppearancePractice
    {
        get { return this.appearancePractice; }
        set { this.appearancePractice = value; }
    }

    private int foodPractice;
    public int FoodPractice
    {
        get { return this.foodPractice; }
        set { this.foodPractice = value; }
    }

    /// <summary>
    /// AssetModule is an int, unlike the string Abname members.
    /// </summary>
    private int assetModule;
    public int AssetModule
    {
        get { return this.assetModule; }
        set { this.assetModule = value; }
    }

}
