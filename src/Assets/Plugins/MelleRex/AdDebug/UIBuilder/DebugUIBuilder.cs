using Evmera.AdDebug.Views;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Evmera
{
    namespace AdDebug
    {
        namespace UIBuilder
        {
            /// <summary>
            /// Builds the debug views' UI on a screen-space canvas
            /// </summary>
            internal class DebugUIBuilder : IDebugUIBuilder
            {
                private const int CANVAS_SORTING_ORDER = 1000;
                private const int SCROLL_BAR_WIDTH = 20;
                private const string LOG_MESSAGE_NAME = "LogMessage";

                public Camera Camera
                {
                    get { return Camera.main; }
                }

                public Text LogMessageTemplate { get; private set; }

                /// <summary>
                /// Creates a UI object; one without parent is the root of a new canvas
                /// </summary>
                public GameObject CreateGameObject(string name, GameObject parent = null)
                {
                    var gameObject = new GameObject(name, typeof(RectTransform));

                    if (parent == null)
                    {
                        // the views are built once (DebugViewManager), so their canvas outlives scene loads
                        // as the SDK's own object does
                        gameObject.hideFlags = HideFlags.DontSave;
                        AddCanvas(gameObject);
                    }
                    else
                    {
                        gameObject.transform.SetParent(parent.transform, false);
                    }
                    return gameObject;
                }

                public virtual void AddInputSystem(GameObject gameObject)
                {
                    gameObject.AddComponent<StandaloneInputModule>();
                }

                public void AddEventSystem(GameObject gameObject)
                {
                    gameObject.AddComponent<EventSystem>();
                }

                public Image AddImage(GameObject gameObject)
                {
                    return gameObject.AddComponent<Image>();
                }

                public DebugButton CreateButton(GameObject parent, string name)
                {
                    var gameObject = CreateGameObject(name, parent);
                    gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(DebugSettings.CONTROL_WIDTH,
                                                                                      DebugSettings.CONTROL_HEIGHT);
                    var background = AddImage(gameObject);
                    var button = AddButton(gameObject);

                    var text = CreateText(gameObject, name);
                    text.alignment = TextAnchor.MiddleCenter;

                    button.Initialize(background, text);
                    return button;
                }

                /// <summary>
                /// Creates a text filling its parent, in the debug font and colour
                /// </summary>
                public Text CreateText(GameObject parent, string textContent)
                {
                    var gameObject = CreateGameObject("Text", parent);
                    Stretch(gameObject.GetComponent<RectTransform>());

                    var text = gameObject.AddComponent<Text>();
                    text.text = textContent;
                    text.font = DebugSettings.Font;
                    text.fontSize = DebugSettings.MESSAGE_FONT_SIZE;
                    text.color = DebugSettings.DefaultFontColor;
                    text.alignment = TextAnchor.MiddleCenter;
                    // texts never take the pointer from the controls they are on
                    text.raycastTarget = false;
                    return text;
                }

                /// <summary>
                /// Creates a list of log messages at the top of the parent, as high as its messages
                /// </summary>
                public VerticalLayoutGroup CreateLogContainer(GameObject parent)
                {
                    var gameObject = CreateGameObject("LogContainer", parent);
                    RectTransform rect = gameObject.GetComponent<RectTransform>();
                    rect.anchorMin = new Vector2(0, 1);
                    rect.anchorMax = new Vector2(1, 1);
                    rect.pivot = new Vector2(0.5f, 1);
                    rect.sizeDelta = Vector2.zero;

                    AddImage(gameObject).color = DebugSettings.LogBackgroundColor;

                    var layout = gameObject.AddComponent<VerticalLayoutGroup>();
                    layout.padding = new RectOffset(DebugSettings.LOG_PADDING, DebugSettings.LOG_PADDING,
                                                    DebugSettings.LOG_PADDING, DebugSettings.LOG_PADDING);
                    layout.spacing = DebugSettings.LOG_SPACING;
                    layout.childAlignment = TextAnchor.UpperLeft;
                    layout.childControlWidth = true;
                    layout.childControlHeight = true;
                    layout.childForceExpandWidth = true;
                    layout.childForceExpandHeight = false;

                    gameObject.AddComponent<ContentSizeFitter>().verticalFit = ContentSizeFitter.FitMode.PreferredSize;
                    return layout;
                }

                /// <summary>
                /// Creates the inactive text that log messages are copied from
                /// </summary>
                public void CreateLogMessageTemplate(GameObject parent)
                {
                    var text = CreateText(parent, string.Empty);
                    text.gameObject.name = LOG_MESSAGE_NAME;
                    text.fontSize = DebugSettings.MESSAGE_FONT_SIZE;
                    text.alignment = TextAnchor.UpperLeft;
                    text.gameObject.SetActive(false);

                    LogMessageTemplate = text;
                }

                /// <summary>
                /// Creates a vertical scroll view filling the parent; returns the log container it scrolls
                /// </summary>
                public VerticalLayoutGroup CreateScrollView(GameObject parent)
                {
                    var gameObject = CreateGameObject("ScrollView", parent);
                    Stretch(gameObject.GetComponent<RectTransform>());
                    AddImage(gameObject).color = DebugSettings.ScrollViewColor;

                    var scrollRect = gameObject.AddComponent<ScrollRect>();
                    scrollRect.horizontal = false;
                    scrollRect.vertical = true;

                    // the viewport leaves room on the right for the scroll bar, and clips the messages to its area
                    var viewport = CreateGameObject("Viewport", gameObject);
                    viewport.AddComponent<RectMask2D>();
                    RectTransform viewportRect = viewport.GetComponent<RectTransform>();
                    Stretch(viewportRect);
                    viewportRect.pivot = new Vector2(0, 1);
                    viewportRect.sizeDelta = new Vector2(-(SCROLL_BAR_WIDTH + 2 * DebugSettings.SCROLL_BAR_MARGIN), 0);

                    var logContainer = CreateLogContainer(viewport);

                    var scrollbarObject = CreateGameObject("Scrollbar", gameObject);
                    RectTransform scrollbarRect = scrollbarObject.GetComponent<RectTransform>();
                    scrollbarRect.anchorMin = new Vector2(1, 0);
                    scrollbarRect.anchorMax = new Vector2(1, 1);
                    scrollbarRect.pivot = new Vector2(1, 0.5f);
                    scrollbarRect.sizeDelta = new Vector2(SCROLL_BAR_WIDTH, -2 * DebugSettings.SCROLL_BAR_MARGIN);
                    scrollbarRect.anchoredPosition = new Vector2(-DebugSettings.SCROLL_BAR_MARGIN, 0);

                    var handle = CreateGameObject("Handle", scrollbarObject);
                    Stretch(handle.GetComponent<RectTransform>());
                    AddImage(handle).color = DebugSettings.ScrollBarColor;

                    var scrollbar = scrollbarObject.AddComponent<Scrollbar>();
                    scrollbar.direction = Scrollbar.Direction.BottomToTop;
                    scrollbar.handleRect = handle.GetComponent<RectTransform>();

                    scrollRect.viewport = viewportRect;
                    scrollRect.content = logContainer.GetComponent<RectTransform>();
                    scrollRect.verticalScrollbar = scrollbar;
                    scrollRect.verticalScrollbarSpacing = DebugSettings.SCROLL_BAR_MARGIN;
                    return logContainer;
                }

                protected virtual Canvas AddCanvas(GameObject gameObject)
                {
                    var canvas = gameObject.AddComponent<Canvas>();
                    canvas.renderMode = RenderMode.ScreenSpaceOverlay;
                    canvas.sortingOrder = CANVAS_SORTING_ORDER;
                    gameObject.AddComponent<GraphicRaycaster>();
                    return canvas;
                }

                protected virtual DebugButton AddButton(GameObject gameObject)
                {
                    return gameObject.AddComponent<DebugButton>();
                }

                protected static void Stretch(RectTransform rect)
                {
                    rect.anchorMin = Vector2.zero;
                    rect.anchorMax = new Vector2(1, 1);
                    rect.sizeDelta = Vector2.zero;
                }
            }
        }
    }
}
