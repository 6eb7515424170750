// Stand-in for UnityEditor.AssetDatabase (Unity editor; not available off Unity): no project asset files exist here, so nothing is found at a path.
namespace UnityEditor
{
    public static class AssetDatabase
    {
        public static T LoadAssetAtPath<T>(string assetPath) where T : UnityEngine.Object => null;
    }
}
