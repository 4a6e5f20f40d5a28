using Evmera.AdDebug.Views;
using UnityEngine;

namespace Evmera
{
    namespace AdDebug
    {
        namespace UIBuilder
        {
            /// <summary>
            /// Builds the console under the canvas' header: the expand button on the right, the log views
            /// (built by CollapsedConsoleViewBuilder and ExpandedConsoleViewBuilder) left of it
            /// </summary>
            internal class DebugConsoleViewBuilder : IDebugViewBuilder
            {
                private const int BUTTON_COLUMN_WIDTH = DebugSettings.CONTROL_WIDTH + 2 * DebugSettings.LOG_PADDING;

                public static DebugConsoleViewBuilder Create()
                {
                    return new DebugConsoleViewBuilder();
                }

                public IDebugView Build(GameObject parent)
                {
                    var builder = DebugUIBuilderFactory.Builder;

                    // built apart from the parent, which is hidden (the view looks its parts up, and only
                    // active objects are searched), then put under it
                    var gameObject = new GameObject("DebugConsoleView", typeof(RectTransform));
                    RectTransform rect = gameObject.GetComponent<RectTransform>();
                    rect.anchorMin = Vector2.zero;
                    rect.anchorMax = new Vector2(1, 1);
                    rect.pivot = new Vector2(0.5f, 0.5f);
                    rect.sizeDelta = new Vector2(0, -DebugCanvasViewBuilder.HEADER_HEIGHT);
                    rect.anchoredPosition = new Vector2(0, -DebugCanvasViewBuilder.HEADER_HEIGHT / 2f);

                    var consoleView = gameObject.AddComponent<DebugConsoleView>();

                    var expandButton = builder.CreateButton(gameObject, "Expand");
                    expandButton.Text.text = "+";
                    expandButton.Text.fontSize = DebugSettings.EXPAND_BUTTON_FONT_SIZE;
                    RectTransform buttonRect = expandButton.GetComponent<RectTransform>();
                    buttonRect.anchorMin = new Vector2(1, 1);
                    buttonRect.anchorMax = new Vector2(1, 1);
                    buttonRect.pivot = new Vector2(1, 1);
                    buttonRect.anchoredPosition = new Vector2(-DebugSettings.LOG_PADDING, -DebugSettings.LOG_PADDING);
                    buttonRect.sizeDelta = new Vector2(DebugSettings.CONTROL_WIDTH, DebugSettings.CONTROL_HEIGHT);

                    builder.CreateLogMessageTemplate(gameObject);

                    consoleView.Initialize(expandButton);
                    gameObject.transform.SetParent(parent.transform, false);
                    return consoleView;
                }

                /// <summary>
                /// Places a log view: the console's area left of the expand button
                /// </summary>
                public static void PlaceLogView(RectTransform rect)
                {
                    rect.anchorMin = Vector2.zero;
                    rect.anchorMax = new Vector2(1, 1);
                    rect.pivot = new Vector2(0, 1);
                    rect.sizeDelta = new Vector2(-BUTTON_COLUMN_WIDTH, 0);
                    rect.anchoredPosition = Vector2.zero;
                }
            }
        }
    }
}
