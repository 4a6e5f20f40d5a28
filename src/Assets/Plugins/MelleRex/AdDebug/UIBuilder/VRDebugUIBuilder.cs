using Evmera.AdDebug.Views;
using UnityEngine;

namespace Evmera
{
    namespace AdDebug
    {
        namespace UIBuilder
        {
            /// <summary>
            /// Builds the debug views' UI on a world-space canvas in front of the camera, controlled by gaze
            /// </summary>
            internal class VRDebugUIBuilder : DebugUIBuilder
            {
                private const int CANVAS_WIDTH = 1200;
                private const int CANVAS_HEIGHT = 900;
                private const float CANVAS_SCALE = 0.005f;

                public override void AddInputSystem(GameObject gameObject)
                {
                    gameObject.AddComponent<VRInputModule>();
                    CreateCursor(gameObject);
                }

                protected override Canvas AddCanvas(GameObject gameObject)
                {
                    var canvas = base.AddCanvas(gameObject);
                    canvas.renderMode = RenderMode.WorldSpace;
                    canvas.worldCamera = Camera;

                    RectTransform rect = gameObject.GetComponent<RectTransform>();
                    rect.sizeDelta = new Vector2(CANVAS_WIDTH, CANVAS_HEIGHT);
                    rect.localScale = new Vector3(CANVAS_SCALE, CANVAS_SCALE, CANVAS_SCALE);

                    Transform cameraTransform = Camera.transform;
                    rect.position = cameraTransform.position + cameraTransform.forward * DebugSettings.VR_CANVAS_DISTANCE;
                    rect.rotation = cameraTransform.rotation;
                    return canvas;
                }

                protected override DebugButton AddButton(GameObject gameObject)
                {
                    return gameObject.AddComponent<VRButton>();
                }

                /// <summary>
                /// Creates the gaze cursor, drawn over the rest of the canvas
                /// </summary>
                private void CreateCursor(GameObject parent)
                {
                    var gameObject = CreateGameObject("VRCursor", parent);
                    gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(DebugSettings.VR_CURSOR_SIZE,
                                                                                      DebugSettings.VR_CURSOR_SIZE);

                    var canvas = gameObject.AddComponent<Canvas>();
                    canvas.overrideSorting = true;
                    canvas.sortingOrder = parent.GetComponent<Canvas>().sortingOrder + 1;

                    var image = AddImage(gameObject);
                    image.color = DebugSettings.CursorColor;
                    image.raycastTarget = false;

                    gameObject.AddComponent<VRCursor>();
                }
            }
        }
    }
}
