using System;

namespace UI
{
    /// <summary>
    /// Enter and leave animations of a screen.
    /// </summary>
    public interface IUIAnimation
    {
        void ResetAnimation();
        void EnterAnimation(Action onComplete);
        void LeaveAnimation(Action onComplete);
    }
}
