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
            /// Builds the debug canvas: a header with the menu buttons, the version and the close button
            /// </summary>
            internal class DebugCanvasViewBuilder : IDebugViewBuilder
            {
                public const int HEADER_HEIGHT = DebugSettings.CONTROL_HEIGHT + 2 * DebugSettings.HEADER_MARGING;
                private const int VERSION_TEXT_WIDTH = 300;

                public static DebugCanvasViewBuilder Create()
                {
                    return new DebugCanvasViewBuilder();
                }

                public IDebugView Build(GameObject parent)
                {
                    var builder = DebugUIBuilderFactory.Builder;

                    var gameObject = builder.CreateGameObject("DebugCanvas", parent);
                    builder.AddEventSystem(gameObject);
                    builder.AddInputSystem(gameObject);
                    var canvasView = gameObject.AddComponent<DebugCanvasView>();

                    var header = CreateHeader(gameObject);
                    var closeButton = CreateCloseButton(header);
                    var versionText = CreateVersionText(header);

                    canvasView.Initialize(gameObject.GetComponent<Canvas>(), closeButton, versionText,
                                          header.GetComponent<RectTransform>());
                    return canvasView;
                }

                /// <summary>
                /// The header lays the menu buttons out from the left
                /// </summary>
                private GameObject CreateHeader(GameObject parent)
                {
                    var builder = DebugUIBuilderFactory.Builder;

                    var header = builder.CreateGameObject("Header", parent);
                    RectTransform rect = header.GetComponent<RectTransform>();
                    rect.anchorMin = new Vector2(0, 1);
                    rect.anchorMax = new Vector2(1, 1);
                    rect.pivot = new Vector2(0.5f, 1);
                    rect.sizeDelta = new Vector2(0, HEADER_HEIGHT);

                    builder.AddImage(header).color = DebugSettings.HeaderBackgroundColor;

                    var layout = header.AddComponent<HorizontalLayoutGroup>();
                    layout.padding = new RectOffset(DebugSettings.HEADER_MARGING, DebugSettings.HEADER_MARGING,
                                                    DebugSettings.HEADER_MARGING, DebugSettings.HEADER_MARGING);
                    layout.spacing = DebugSettings.HEADER_SPACING;
                    layout.childAlignment = TextAnchor.MiddleLeft;
                    layout.childControlWidth = false;
                    layout.childControlHeight = false;
                    layout.childForceExpandWidth = false;
                    layout.childForceExpandHeight = false;
                    return header;
                }

                /// <summary>
                /// The close button sits at the right end of the header, out of its layout
                /// </summary>
                private DebugButton CreateCloseButton(GameObject header)
                {
                    var closeButton = DebugUIBuilderFactory.Builder.CreateButton(header, "Close");
                    closeButton.Text.text = "X";
                    closeButton.Text.fontSize = DebugSettings.CLOSE_BUTTON_FONT_SIZE;
                    closeButton.Background.color = DebugSettings.CloseButtonBackgroundColor;
                    closeButton.gameObject.AddComponent<LayoutElement>().ignoreLayout = true;

                    RectTransform rect = closeButton.GetComponent<RectTransform>();
                    rect.anchorMin = new Vector2(1, 0.5f);
                    rect.anchorMax = new Vector2(1, 0.5f);
                    rect.pivot = new Vector2(1, 0.5f);
                    rect.anchoredPosition = new Vector2(-DebugSettings.HEADER_MARGING, 0);
                    rect.sizeDelta = new Vector2(DebugSettings.CONTROL_WIDTH, DebugSettings.CONTROL_HEIGHT);
                    return closeButton;
                }

                /// <summary>
                /// The version sits left of the close button, out of the header's layout
                /// </summary>
                private Text CreateVersionText(GameObject header)
                {
                    var versionText = DebugUIBuilderFactory.Builder.CreateText(header, string.Empty);
                    versionText.gameObject.name = "Version";
                    versionText.fontSize = DebugSettings.HEADER_FONT_SIZE;
                    versionText.alignment = TextAnchor.MiddleRight;
                    versionText.gameObject.AddComponent<LayoutElement>().ignoreLayout = true;

                    RectTransform rect = versionText.GetComponent<RectTransform>();
                    rect.anchorMin = new Vector2(1, 0.5f);
                    rect.anchorMax = new Vector2(1, 0.5f);
                    rect.pivot = new Vector2(1, 0.5f);
                    rect.anchoredPosition = new Vector2(-(DebugSettings.HEADER_MARGING + DebugSettings.CONTROL_WIDTH +
                                                          DebugSettings.HEADER_SPACING), 0);
                    rect.sizeDelta = new Vector2(VERSION_TEXT_WIDTH, DebugSettings.CONTROL_HEIGHT);
                    return versionText;
                }
            }
        }
    }
}
