using System;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// What UIManager does with a screen: create it on its object, show, hide, order and release.
    /// </summary>
    public interface IUIBase
    {
        void Init(GameObject go);
        void Show(UIData data, Action showCallback);
        void Hide();
        void SetDepth(int value);
        void Destroy();
        void OnUpdate(float deltaTime);
    }
}
