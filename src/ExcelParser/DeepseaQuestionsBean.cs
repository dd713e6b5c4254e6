namespace ExcelParser
{
    public partial class DeepseaQuestionsBean:ParserBase
    {
        /// <summary>
        /// 怪物id1
        /// </summary>
        public int Creature1 { get; private set; }
        /// <summary>
        /// 怪物id2
        /// </summary>
        public int Creature2 { get; private set; }
        /// <summary>
        /// 怪物id3
        /// </summary>
        public int Creature3 { get; private set; }
        /// <summary>
        /// 怪物id4
        /// </summary>
        public int Creature4 { get; private set; }
    }

    public partial class DeepseaQuestionsMgr
    {
    }
}
