/*
 * Holds one word record, keyed by WordID rather than ID, with text, play, map, picture and voice
 * values behind get/set properties, and can be used wherever an IDataBean is expected. It declares
 * the same members as Word_cnBean.
 */
using ExcelParser;

public class Word_enBean : IDataBean
{
	private int wordID;
	private string wordText;
	private int playID;
	private int map;
	/// <summary>
	/// WordPicture with Picture_Abname, and WordVoice with Voice_Abname, are independent strings
	/// that read null until set.
	/// </summary>
	private string wordPicture;
	private string picture_Abname;
	private string wordVoice;
	private string voice_Abname;

	public int WordID
	{
		get { return wordID; }
		set { wordID = value; }
	}
	public string WordText
	{
		get { return wordText; }
		set { wordText = value; }
	}
	public int PlayID
	{
		get { return playID; }
		set { playID = value; }
	}
	public int Map
	{
		get { return map; }
		set { map = value; }
	}
	public string WordPicture
	{
		get { return wordPicture; }
		set { wordPicture = value; }
	}
	public string Picture_Abname
	{
		get { return picture_Abname; }
		set { picture_Abname = value; }
	}
	public string WordVoice
	{
		get { return wordVoice; }
		set { wordVoice = value; }
	}
	public string Voice_Abname
	{
		get { return voice_Abname; }
		set { voice_Abname = value; }
	}
}
