/*
 * Event names that a mole item raises when it is clicked.
 */
namespace UI
{
    public class WhacAMoleEventsType
    {
        public const string OnAnswerCorrect = "OnAnswerCorrect";
        public const string OnAnswerWrong = "OnAnswerWrong";
    }
}
