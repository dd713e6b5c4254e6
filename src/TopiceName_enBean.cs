/// <summary>
/// Holds one topic-name row as get/set properties. It has an int ID that reads 0 until set, and
/// strings Name, Voice, VoiceAbname and VideoStype that read null until set.
/// </summary>
public class TopiceName_enBean : ExcelParser.IDataBean
{
    private int iD;
    public int ID
    {
        get { return this.iD; }
        set { this.iD = value; }
    }

    private string name;
    public string Name
    {
        get { return this.name; }
        set { this.name = value; }
    }

    private string voice;
    public string Voice
    {
        get { return this.voice; }
        set { this.voice = value; }
    }

    private string voiceAbname;
    public string VoiceAbname
    {
        get { return this.voiceAbname; }
        set { this.voiceAbname = value; }
    }

    private string videoStype;
    public string VideoStype
    {
        get { return this.videoStype; }
        set { this.videoStype = value; }
    }

}
