using UnityEngine.UI;
namespace Evmera.AdDebug.Views
{
    internal class ExpandedConsoleView : ConsoleLogView
    {
        protected ScrollRect Scroll { get; private set; }
        public override int LogMessageCount
        {
            get
            {
                return DebugSettings.EXPANDED_MESSAGES_COUNT;
            }
        }
        public void Initialize(VerticalLayoutGroup logContainer, ScrollRect scroll)
        {
            base.Initialize(logContainer);
            this.Scroll = scroll;
        }
    }
}
