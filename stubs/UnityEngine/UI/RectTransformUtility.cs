// Stand-in for UnityEngine.RectTransformUtility (Unity UI; not available off Unity): screen <-> rectangle conversions (no camera: world units are screen pixels).
namespace UnityEngine
{
    public static class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
            => cam == null ? new Vector2(worldPoint.x, worldPoint.y) : (Vector2)cam.WorldToScreenPoint(worldPoint);

        internal static bool ScreenToWorld(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 world)
        {
            Vector3 origin, dir;
            if (cam == null) { origin = new Vector3(screenPoint.x, screenPoint.y, -100f); dir = Vector3.forward; }
            else
            {
                origin = cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, 1f));
                dir = (cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, 2f)) - origin).normalized;
            }
            var normal = rect.rotation * Vector3.forward;
            float denom = Vector3.Dot(dir, normal);
            world = Vector3.zero;
            if (Mathf.Abs(denom) < 1e-6f) return false;
            world = origin + dir * (Vector3.Dot(rect.position - origin, normal) / denom);
            return true;
        }

        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = Vector2.zero;
            if (!ScreenToWorld(rect, screenPoint, cam, out var world)) return false;
            localPoint = rect.InverseTransformPoint(world);
            return true;
        }

        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
            => ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out var local) && rect.rect.Contains(local);
    }
}
