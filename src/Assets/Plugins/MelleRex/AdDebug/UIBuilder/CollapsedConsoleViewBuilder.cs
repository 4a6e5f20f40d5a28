using Evmera.AdDebug.Views;
using UnityEngine;

namespace Evmera
{
    namespace AdDebug
    {
        namespace UIBuilder
        {
            /// <summary>
            /// Builds the console's short log: its last messages at the top of the console
            /// </summary>
            internal class CollapsedConsoleViewBuilder : IDebugViewBuilder
            {
                public static CollapsedConsoleViewBuilder Create()
                {
                    return new CollapsedConsoleViewBuilder();
                }

                public IDebugView Build(GameObject parent)
                {
                    var builder = DebugUIBuilderFactory.Builder;

                    var gameObject = builder.CreateGameObject("CollapsedConsoleView", parent);
                    DebugConsoleViewBuilder.PlaceLogView(gameObject.GetComponent<RectTransform>());

                    var consoleView = gameObject.AddComponent<CollapsedConsoleView>();
                    consoleView.Initialize(builder.CreateLogContainer(gameObject));
                    return consoleView;
                }
            }
        }
    }
}
