using Evmera.Extensions;
using System;
using UnityEngine;
namespace Evmera.AdDebug.Views
{
    internal class VRButton : DebugButton
    {
        public event Action OnPressedClickEvent;
        private bool isOver;
        private bool isClicked;
        private float overStartTime;
        private float lastPressedTime;
        public void OnOver()
        {
            float time = Time.unscaledTime;
            if (!this.isOver)
            {
                this.isOver = true;
                this.overStartTime = time;
                this.Background.color = DebugSettings.ButtonOverColor;
                return;
            }
            if (!this.isClicked)
            {
                if (time - this.overStartTime >= DebugSettings.VR_BUTTON_CLICK_TIMEOUT)
                {
                    this.isClicked = true;
                    this.lastPressedTime = time;
                    base.onClick.Invoke();
                }
                return;
            }
            if (time - this.lastPressedTime >= DebugSettings.VR_BUTTON_PRESSED_TIMEOUT)
            {
                this.lastPressedTime = time;
                this.OnPressedClickEvent.SafeInvoke();
            }
        }
        public void OnOut()
        {
            this.isOver = false;
            this.isClicked = false;
            this.Background.color = (this.IsSelected ? DebugSettings.ButtonSelectedColor : this.BackgroundColor);
        }
        protected override void OnDisable()
        {
            base.OnDisable();
            if (this.isOver)
            {
                this.OnOut();
            }
        }
    }
}
