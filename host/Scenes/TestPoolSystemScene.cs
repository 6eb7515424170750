/*
 * Registers two plain sprite prefabs at Pool/ENEMY and Pool/CLOUD, then adds a camera and the
 * TestPoolSystem demo.
 */
using UnityEngine;
using VelvaLin.PoolSystem.Demo;

namespace Host
{
    /// <summary>The pool demo: TestPoolSystem preloads the enemy and cloud prefabs registered at Resources "Pool/ENEMY" and "Pool/CLOUD".</summary>
    public static class TestPoolSystemScene
    {
        public const string Name = "TestPoolSystem";

        public static void Build()
        {
            // Registration is skipped when Pool/ENEMY already loads, so a second build reuses the
            // prefabs. Both prefabs are made with BuildingAsset set.
            if (Resources.Load<GameObject>("Pool/ENEMY") == null)
            {
                Engine.BuildingAsset = true;
                Resources.Register("Pool/ENEMY", Prefab("Enemy"));
                Resources.Register("Pool/CLOUD", Prefab("Cloud"));
                Engine.BuildingAsset = false;
            }
            Host.Build.Camera();
            Host.Build.Add<TestPoolSystem>("TestPoolSystem");
        }

        private static GameObject Prefab(string name)
        {
            // Each prefab is a bare GameObject with a sprite keyed by its lowercased name, "enemy"
            // or "cloud".
            var go = new GameObject(name);
            go.AddComponent<SpriteRenderer>().sprite = Sprite.Blank(name.ToLower());
            return go;
        }
    }
}
