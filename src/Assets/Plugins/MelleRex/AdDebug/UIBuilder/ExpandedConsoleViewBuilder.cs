using Evmera.AdDebug.Views;
using UnityEngine;
using UnityEngine.UI;

namespace Evmera
{
    namespace AdDebug
    {
        namespace UIBuilder
        {
            /// <summary>
            /// Builds the console's long log in a scroll view
            /// </summary>
            internal class ExpandedConsoleViewBuilder : IDebugViewBuilder
            {
                public static ExpandedConsoleViewBuilder Create()
                {
                    if (EvmeraSettings.Platform == EvmeraSettings.Mode.VR)
                    {
                        return new VRExpandedConsoleViewBuilder();
                    }
                    return new ExpandedConsoleViewBuilder();
                }

                public IDebugView Build(GameObject parent)
                {
                    var builder = DebugUIBuilderFactory.Builder;

                    // built apart from the parent, which is hidden (the view's parts are looked up, and only
                    // active objects are searched), then put under it
                    var gameObject = new GameObject("ExpandedConsoleView", typeof(RectTransform));
                    DebugConsoleViewBuilder.PlaceLogView(gameObject.GetComponent<RectTransform>());

                    var logContainer = builder.CreateScrollView(gameObject);
                    var consoleView = AddExpandedView(gameObject);
                    consoleView.Initialize(logContainer, gameObject.GetComponentInChildren<ScrollRect>());
                    gameObject.transform.SetParent(parent.transform, false);
                    return consoleView;
                }

                /// <summary>
                /// Adds the view to the object that holds its scroll view
                /// </summary>
                protected virtual ExpandedConsoleView AddExpandedView(GameObject gameObject)
                {
                    return gameObject.AddComponent<ExpandedConsoleView>();
                }
            }
        }
    }
}
