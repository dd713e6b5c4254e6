/// <summary>
/// Holds one record of question content as get/set properties, each backed by a private field with
/// no validation or conversion, so whatever is assigned comes back unchanged. A shared header (ID,
/// PlayID, Background, UIABname and the play icon pair) is followed by two question blocks,
/// numbered 1 and 2. Each block has its text, audio, ABname, an int type and two answer plans, A
/// and B. Every plan has text, two numbered audio/Abname pairs and a picture with its Abname. Int
/// members read 0 and string members read null until set.
/// </summary>
public class Questions_cnBean : ExcelParser.IDataBean
{
    /// <summary>
    /// ID, PlayID and Background are ints, so an unset value reads 0 rather than null, and these
    /// properties cannot tell a missing value from an explicit 0.
    /// </summary>
    private int iD;
    public int ID
    {
        get { return this.iD; }
        set { this.iD = value; }
    }

    private int playID;
    public int PlayID
    {
        get { return this.playID; }
        set { this.playID = value; }
    }

    private int background;
    public int Background
    {
        get { return this.background; }
        set { this.background = value; }
    }

    /// <summary>
    /// UIABname, PlayIcon and PlayIconABname are strings that stay null until assigned. The pattern
    /// of a string member followed by an ABname or Abname partner repeats through the whole record.
    /// </summary>
    private string uIABname;
    public string UIABname
    {
        get { return this.uIABname; }
        set { this.uIABname = value; }
    }

    private string playIcon;
    public string PlayIcon
    {
        get { return this.playIcon; }
        set { this.playIcon = value; }
    }

    private string playIconABname;
    public string PlayIconABname
    {
        get { return this.playIconABname; }
        set { this.playIconABname = value; }
    }

    /// <summary>
    /// The question 1 block declares its text, audio and ABname first and its int type last.
    /// </summary>
    private string question1;
    public string Question1
    {
        get { return this.question1; }
        set { this.question1 = value; }
    }

    private string question1_Audio;
    public string Question1_Audio
    {
        get { return this.question1_Audio; }
        set { this.question1_Audio = value; }
    }

    private string question1ABname;
    public string Question1ABname
    {
        get { return this.question1ABname; }
        set { this.question1ABname = value; }
    }

    /// <summary>
    /// Question_type1 is the only int in the question 1 block and, like the header ints, reads 0
    /// until assigned.
    /// </summary>
    private int question_type1;
    public int Question_type1
    {
        get { return this.question_type1; }
        set { this.question_type1 = value; }
    }

    /// <summary>
    /// Plan A of question 1 holds text, two audio/Abname pairs and a picture. The _01 and _02
    /// suffixes tie each audio to the Abname with the same number.
    /// </summary>
    private string q1_PlanA;
    public string Q1_PlanA
    {
        get { return this.q1_PlanA; }
        set { this.q1_PlanA = value; }
    }

    private string q1_PlanA_Audio_01;
    public string Q1_PlanA_Audio_01
    {
        get { return this.q1_PlanA_Audio_01; }
        set { this.q1_PlanA_Audio_01 = value; }
    }

    private string q1_PlanA_Abname_01;
    public string Q1_PlanA_Abname_01
    {
        get { return this.q1_PlanA_Abname_01; }
        set { this.q1_PlanA_Abname_01 = value; }
    }

    private string q1_PlanA_Audio_02;
    public string Q1_PlanA_Audio_02
    {
        get { return this.q1_PlanA_Audio_02; }
        set { this.q1_PlanA_Audio_02 = value; }
    }

    private string q1_PlanA_Abname_02;
    public string Q1_PlanA_Abname_02
    {
        get { return this.q1_PlanA_Abname_02; }
        set { this.q1_PlanA_Abname_02 = value; }
    }

    private string q1_PlanA_Pic;
    public string Q1_PlanA_Pic
    {
        get { return this.q1_PlanA_Pic; }
        set { this.q1_PlanA_Pic = value; }
    }

    /// <summary>
    /// PlanA_PicAbname1 has no Q1_ prefix. Only the trailing 1 marks it as the picture partner for
    /// question 1's plan A, set against PlanA_PicAbname2 for question 2.
    /// </summary>
    private string planA_PicAbname1;
    public string PlanA_PicAbname1
    {
        get { return this.planA_PicAbname1; }
        set { this.planA_PicAbname1 = value; }
    }

    /// <summary>
    /// Plan B of question 1 mirrors plan A member for member, with PlanB_PicAbname1 as its picture
    /// partner.
    /// </summary>
    private string q1_PlanB;
    public string Q1_PlanB
    {
        get { return this.q1_PlanB; }
        set { this.q1_PlanB = value; }
    }

    private string q1_PlanB_Audio_01;
    public string Q1_PlanB_Audio_01
    {
        get { return this.q1_PlanB_Audio_01; }
        set { this.q1_PlanB_Audio_01 = value; }
    }

    private string q1_PlanB_Abname_01;
    public string Q1_PlanB_Abname_01
    {
        get { return this.q1_PlanB_Abname_01; }
        set { this.q1_PlanB_Abname_01 = value; }
    }

    private string q1_PlanB_Audio_02;
    public string Q1_PlanB_Audio_02
    {
        get { return this.q1_PlanB_Audio_02; }
        set { this.q1_PlanB_Audio_02 = value; }
    }

    private string q1_PlanB_Abname_02;
    public string Q1_PlanB_Abname_02
    {
        get { return this.q1_PlanB_Abname_02; }
        set { this.q1_PlanB_Abname_02 = value; }
    }

    private string q1_PlanB_Pic;
    public string Q1_PlanB_Pic
    {
        get { return this.q1_PlanB_Pic; }
        set { this.q1_PlanB_Pic = value; }
    }

    private string planB_PicAbname1;
    public string PlanB_PicAbname1
    {
        get { return this.planB_PicAbname1; }
        set { this.planB_PicAbname1 = value; }
    }

    /// <summary>
    /// The question 2 block repeats question 1's members under Q2_ and 2 names. Unlike question 1,
    /// it declares Question_type2 directly after Question2, before its audio and ABname.
    /// </summary>
    private string question2;
    public string Question2
    {
        get { return this.question2; }
        set { this.question2 = value; }
    }

    private int question_type2;
    public int Question_type2
    {
        get { return this.question_type2; }
        set { this.question_type2 = value; }
    }

    private string question2_Audio;
    public string Question2_Audio
    {
        get { return this.question2_Audio; }
        set { this.question2_Audio = value; }
    }

    private string question2ABname;
    public string Question2ABname
    {
        get { return this.question2ABname; }
        set { this.question2ABname = value; }
    }

    /// <summary>
    /// Plan A of question 2 follows the same layout as question 1's plan A.
    /// </summary>
    private string q2_PlanA;
    public string Q2_PlanA
    {
        get { return this.q2_PlanA; }
        set { this.q2_PlanA = value; }
    }

    private string q2_PlanA_Audio_01;
    public string Q2_PlanA_Audio_01
    {
        get { return this.q2_PlanA_Audio_01; }
        set { this.q2_PlanA_Audio_01 = value; }
    }

    private string q2_PlanA_Abname_01;
    public string Q2_PlanA_Abname_01
    {
        get { return this.q2_PlanA_Abname_01; }
        set { this.q2_PlanA_Abname_01 = value; }
    }

    private string q2_PlanA_Audio_02;
    public string Q2_PlanA_Audio_02
    {
        get { return this.q2_PlanA_Audio_02; }
        set { this.q2_PlanA_Audio_02 = value; }
    }

    private string q2_PlanA_Abname_02;
    public string Q2_PlanA_Abname_02
    {
        get { return this.q2_PlanA_Abname_02; }
        set { this.q2_PlanA_Abname_02 = value; }
    }

    private string q2_PlanA_Pic;
    public string Q2_PlanA_Pic
    {
        get { return this.q2_PlanA_Pic; }
        set { this.q2_PlanA_Pic = value; }
    }

    /// <summary>
    /// The 2 suffix is all that separates this from PlanA_PicAbname1. Assigning one in place of the
    /// other attaches a question 1 picture name to question 2.
    /// </summary>
    private string planA_PicAbname2;
    public string PlanA_PicAbname2
    {
        get { return this.planA_PicAbname2; }
        set { this.planA_PicAbname2 = value; }
    }

    /// <summary>
    /// Plan B of question 2 matches question 1's plan B, with PlanB_PicAbname2 as its picture
    /// partner.
    /// </summary>
    private string q2_PlanB;
    public string Q2_PlanB
    {
        get { return this.q2_PlanB; }
        set { this.q2_PlanB = value; }
    }

    private string q2_PlanB_Audio_01;
    public string Q2_PlanB_Audio_01
    {
        get { return this.q2_PlanB_Audio_01; }
        set { this.q2_PlanB_Audio_01 = value; }
    }

    private string q2_PlanB_Abname_01;
    public string Q2_PlanB_Abname_01
    {
        get { return this.q2_PlanB_Abname_01; }
        set { this.q2_PlanB_Abname_01 = value; }
    }

    private string q2_PlanB_Audio_02;
    public string Q2_PlanB_Audio_02
    {
        get { return this.q2_PlanB_Audio_02; }
        set { this.q2_PlanB_Audio_02 = value; }
    }

    private string q2_PlanB_Abname_02;
    public string Q2_PlanB_Abname_02
    {
        get { return this.q2_PlanB_Abname_02; }
        set { this.q2_PlanB_Abname_02 = value; }
    }

    private string q2_PlanB_Pic;
    public string Q2_PlanB_Pic
    {
        get { return this.q2_PlanB_Pic; }
        set { this.q2_PlanB_Pic = value; }
    }

    /// <summary>
    /// No property in this record reads or changes another, so the setters can be called in any
    /// order.
    /// </summary>
    private string planB_PicAbname2;
    public string PlanB_PicAbname2
    {
        get { return this.planB_PicAbname2; }
        set { this.planB_PicAbname2 = value; }
    }

}
