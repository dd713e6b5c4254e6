/*
 * Names of the events a balloon raises through EventDispatcher when it is selected or auto-skipped
 * on TV.
 */
namespace UI
{
    public class UIBalloonEventType    
    {
        /// <summary>
        /// 选中泡泡事件
        /// </summary>
        public const string UIBallonSelectMsg = "UIBalloonEventType.UIBallonSelectMsg";
		/// <summary>
		/// 电视自动选中事件
		/// </summary>
		public const string UIBallonTvAutoSkip = "UIBalloonEventType.UIBallonTvAutoSkip";
	}
}
