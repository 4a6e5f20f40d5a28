// Stand-in for the Unity engine: UnityEngine.UI.GraphicRaycaster. Hits the enabled graphics of its Canvas
// (raycastTarget, active in the hierarchy) whose rectangle contains the pointer. Rectangles come from the
// RectTransforms' anchors, pivot, sizeDelta, anchoredPosition and localScale (the stand-in has no layout
// pass, so layout groups and size fitters move nothing). A screen-space canvas covers the screen and is hit
// at eventData.position; a world-space canvas is hit where its camera's forward ray (the VR gaze, the
// centre of the screen) crosses the canvas plane.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class GraphicRaycaster : BaseRaycaster
    {
        // a rectangle in canvas units, measured from the canvas pivot
        private struct Area
        {
            public float X, Y, Width, Height;
        }

        public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            Canvas canvas = GetComponent<Canvas>();
            RectTransform root = GetComponent<RectTransform>();
            if (canvas == null || root == null)
            {
                return;
            }

            Area canvasArea;
            float pointX, pointY, distance;
            if (canvas.renderMode == RenderMode.WorldSpace)
            {
                if (!HitCanvasPlane(canvas, out pointX, out pointY, out distance))
                {
                    return;
                }
                canvasArea = RootArea(root, root.sizeDelta.x, root.sizeDelta.y);
            }
            else
            {
                canvasArea = RootArea(root, Screen.width, Screen.height);
                pointX = eventData.position.x + canvasArea.X;
                pointY = eventData.position.y + canvasArea.Y;
                distance = 0f;
            }

            List<Graphic> graphics = new List<Graphic>();
            foreach (Graphic graphic in Graphic.Graphics)
            {
                if (graphic != null && graphic.enabled && graphic.raycastTarget &&
                    graphic.gameObject.activeInHierarchy && graphic.canvas == canvas)
                {
                    graphics.Add(graphic);
                }
            }
            // drawing order: the hierarchy order, the later drawn on top
            graphics.Sort((lhs, rhs) => CompareHierarchyOrder(lhs.transform, rhs.transform));

            for (int depth = 0; depth < graphics.Count; depth++)
            {
                Area area;
                if (TryGetArea(graphics[depth].rectTransform, root, canvasArea, out area) &&
                    Contains(area, pointX, pointY))
                {
                    resultAppendList.Add(new RaycastResult
                    {
                        gameObject = graphics[depth].gameObject,
                        distance = distance,
                        depth = depth,
                        sortingOrder = canvas.sortingOrder
                    });
                }
            }
        }

        private static bool HitCanvasPlane(Canvas canvas, out float pointX, out float pointY, out float distance)
        {
            pointX = pointY = distance = 0f;
            Camera camera = canvas.worldCamera != null ? canvas.worldCamera : Camera.main;
            if (camera == null)
            {
                return false;
            }
            Transform canvasTransform = canvas.transform;
            Vector3 origin = camera.transform.position;
            Vector3 direction = camera.transform.forward;
            Vector3 normal = canvasTransform.forward;
            float facing = Dot(direction, normal);
            if (Math.Abs(facing) < 1e-6f)
            {
                return false;
            }
            distance = Dot(canvasTransform.position - origin, normal) / facing;
            if (distance < 0f)
            {
                return false;
            }
            Vector3 offset = origin + direction * distance - canvasTransform.position;
            Vector3 scale = canvasTransform.lossyScale;
            pointX = Dot(offset, canvasTransform.right) / scale.x;
            pointY = Dot(offset, canvasTransform.up) / scale.y;
            return true;
        }

        private static Area RootArea(RectTransform root, float width, float height)
        {
            return new Area
            {
                X = -root.pivot.x * width,
                Y = -root.pivot.y * height,
                Width = width,
                Height = height
            };
        }

        // the area of rectTransform in the canvas' units, from the anchors of it and its parents
        private static bool TryGetArea(RectTransform rectTransform, RectTransform root, Area rootArea, out Area area)
        {
            area = rootArea;
            List<RectTransform> chain = new List<RectTransform>();
            for (RectTransform t = rectTransform; t != root; t = t.parent != null ? t.parent.GetComponent<RectTransform>() : null)
            {
                if (t == null)
                {
                    return false;
                }
                chain.Add(t);
            }

            // local rectangle of the parent (from its pivot), its origin and scale in canvas units
            float parentX = rootArea.X, parentY = rootArea.Y;
            float parentWidth = rootArea.Width, parentHeight = rootArea.Height;
            float originX = 0f, originY = 0f, scaleX = 1f, scaleY = 1f;
            for (int i = chain.Count - 1; i >= 0; i--)
            {
                RectTransform t = chain[i];
                float anchorMinX = parentX + parentWidth * t.anchorMin.x;
                float anchorMaxX = parentX + parentWidth * t.anchorMax.x;
                float anchorMinY = parentY + parentHeight * t.anchorMin.y;
                float anchorMaxY = parentY + parentHeight * t.anchorMax.y;
                float width = anchorMaxX - anchorMinX + t.sizeDelta.x;
                float height = anchorMaxY - anchorMinY + t.sizeDelta.y;
                float pivotX = anchorMinX + (anchorMaxX - anchorMinX) * t.pivot.x + t.anchoredPosition.x;
                float pivotY = anchorMinY + (anchorMaxY - anchorMinY) * t.pivot.y + t.anchoredPosition.y;

                originX += scaleX * pivotX;
                originY += scaleY * pivotY;
                scaleX *= t.localScale.x;
                scaleY *= t.localScale.y;
                parentX = -t.pivot.x * width;
                parentY = -t.pivot.y * height;
                parentWidth = width;
                parentHeight = height;
            }
            area = new Area
            {
                X = originX + scaleX * parentX,
                Y = originY + scaleY * parentY,
                Width = scaleX * parentWidth,
                Height = scaleY * parentHeight
            };
            return true;
        }

        private static bool Contains(Area area, float x, float y)
        {
            float xMin = Math.Min(area.X, area.X + area.Width), xMax = Math.Max(area.X, area.X + area.Width);
            float yMin = Math.Min(area.Y, area.Y + area.Height), yMax = Math.Max(area.Y, area.Y + area.Height);
            return x >= xMin && x <= xMax && y >= yMin && y <= yMax;
        }

        private static int CompareHierarchyOrder(Transform lhs, Transform rhs)
        {
            List<int> lhsPath = HierarchyPath(lhs);
            List<int> rhsPath = HierarchyPath(rhs);
            for (int i = 0; i < lhsPath.Count && i < rhsPath.Count; i++)
            {
                if (lhsPath[i] != rhsPath[i])
                {
                    return lhsPath[i].CompareTo(rhsPath[i]);
                }
            }
            // a parent is drawn before its children
            return lhsPath.Count.CompareTo(rhsPath.Count);
        }

        // sibling indices from the root down to the transform
        private static List<int> HierarchyPath(Transform transform)
        {
            List<int> path = new List<int>();
            for (Transform t = transform; t != null; t = t.parent)
            {
                path.Insert(0, t.GetSiblingIndex());
            }
            return path;
        }

        private static float Dot(Vector3 lhs, Vector3 rhs)
        {
            return lhs.x * rhs.x + lhs.y * rhs.y + lhs.z * rhs.z;
        }
    }
}
