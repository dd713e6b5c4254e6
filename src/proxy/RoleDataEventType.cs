/*
 * Declares two public string constants grouped under one class.
 */
namespace proxy
{
    public class RoleDataEventType
    {
        public const string RoleDataRefreshMsg = "RoleDataEventType.RoleDataRefreshMsg";

        /// <summary>
        /// Unlike the constant above, this value has no class-name prefix.
        /// </summary>
        public const string StudyDataRefresh = "StudyDataRefresh";
    }
}
