namespace proxy
{
    /// <summary>
    /// The beginner-guide flows, in the order a new player meets them. The numbers are the
    /// guide steps saved on the game server (NewGuidData).
    /// </summary>
    public enum GuideEventType
    {
        GUIDE_DEFAULT,
        GUIDE_MOVE_ROTATE_WAITING,
        GUIDE_MOVE_ROTATE,
        GUIDE_MOVE_FORWARD,
        GUIDE_OCEAN_LEARNVIEW_WAITING,
        GUIDE_OCEAN_LEARNVIEW,
        GUIDE_OCEAN_LEARNVIEW_TRANSFORM,
        GUIDE_OCEAN_LEARNSLIDER,
        GUIDE_SHOW_MAPBUTTON,
        GUIDE_MAP_VOICEGUIDE,
        GUIDE_TOPIC_CLOSETO_WAITING,
        GUIDE_TOPIC_CLOSETO,
        GUIDE_GARBAGE_CLOSETO,
        GUIDE_HANDBOOK_FOOD,
        GUIDE_HANDBOOK_PUZZLE,
        GUIDE_NAME_PRACTICE,
        GUIDE_APPEARANCE_PRACTICE,
        GUIDE_FOOD_PRACTICE,
        GUIDE_RACE_ENTRANCE,
        GUIDE_RACE_CLICK_MATCH,
        GUIDE_RACE,
    }

    /// <summary>
    /// Where a role is in one guide flow.
    /// </summary>
    public enum GuideEventState
    {
        None,
        Doing,
        Over,
    }
}
