/*
 * Holds the food practice event name constant, valued as its own name.
 */
namespace UI
{
    public class FoodPracticeEventsType
    {
        public const string ChooseCorrect = "ChooseCorrect";
    }
}
