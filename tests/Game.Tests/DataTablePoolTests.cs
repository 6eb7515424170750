/*
 * Covers the pool system through the test pool scene (preload, spawn and despawn, pools kept
 * across scene loads, prefabs sharing a name), the name-based ObjectPoolManager, and a table of
 * rows loaded from JSON. Children lists a pool's child objects, the inactive instances it holds:
 * spawning takes one out of that list and despawning puts it back.
 */
using System.Collections.Generic;
using System.Linq;
using Lemon;
using UnityEngine;
using VelvaLin.DataTableSystem.Demo;
using VelvaLin.PoolSystem;
using Xunit;

namespace Game.Tests
{
    public class DataTablePoolTests
    {
        /// <summary>
        /// Children come back in sibling order, so tests that compare sets sort them first.
        /// </summary>
        private static List<GameObject> Children(Pool pool)
            => Enumerable.Range(0, pool.transform.childCount).Select(i => pool.transform.GetChild(i).gameObject).ToList();

        [Fact]
        public void TestPoolSystem_preloads_10_enemies_and_10_clouds_inactive_in_their_pools()
        {
            Play.Scene(Host.TestPoolSystemScene.Build);
            Play.Frames();
            Pool enemies = PoolSystem.FindPool("ENEMY");
            Pool clouds = PoolSystem.FindPool("CLOUD");
            // Each pool sits under a group object whose name is "Pool_" followed by the group.
            Assert.Equal("Pool_NORMAL", enemies.transform.parent.name);
            Assert.Equal("Pool_SKILL", clouds.transform.parent.name);
            Assert.All(new[] { (enemies, "Enemy"), (clouds, "Cloud") }, p =>
            {
                Assert.Equal(10, p.Item1.transform.childCount);
                // Every preloaded instance keeps the plain name and starts inactive.
                Assert.All(Children(p.Item1), go => Assert.True(go.name == p.Item2 && !go.activeSelf));
            });
        }

        [Fact]
        public void Spawn_takes_an_instance_from_the_pool_and_despawn_puts_it_back()
        {
            Play.Scene(Host.TestPoolSystemScene.Build);
            Play.Frames();
            Pool enemies = PoolSystem.FindPool("ENEMY");
            List<GameObject> preloaded = Children(enemies);

            // Spawning from the prefab hands out one of the preloaded instances, now active, which
            // leaves 9 in the pool.
            GameObject enemy = Resources.Load<GameObject>("Pool/ENEMY").Spawn();
            Assert.Contains(enemy, preloaded);
            Assert.True(enemy.activeInHierarchy);
            Assert.Equal(9, enemies.transform.childCount);

            enemy.Despawn();
            // A second despawn of the same object adds no extra child: the pool again holds
            // exactly the 10 preloaded instances.
            enemy.Despawn();
            Assert.False(enemy.activeSelf);
            Assert.Equal(preloaded.OrderBy(g => g.GetInstanceID()), Children(enemies).OrderBy(g => g.GetInstanceID()));
            // Two spawns in a row give two different instances.
            Assert.NotSame(Resources.Load<GameObject>("Pool/ENEMY").Spawn(), Resources.Load<GameObject>("Pool/ENEMY").Spawn());
        }

        // issue 33: a persistent preload keeps a pool made earlier in another group; two prefabs of one name get a pool each
        [Fact]
        public void Preloaded_pool_made_earlier_persists_and_same_named_prefabs_get_their_own_pools()
        {
            Play.Scene(Host.TestPoolSystemScene.Build);
            Play.Scene(() => Host.Build.Camera());
            Assert.Equal("Pool_NORMAL", PoolSystem.FindPool("CLOUD").transform.parent.name);
            // Preloading 3 clouds with the persistent flag into SKILL keeps the pool, found
            // earlier under NORMAL, through the next scene load with 3 children.
            PoolSystem.PreloadWaitToken(PoolId.SKILL, PoolName.CLOUD, 3, true);
            Play.Scene(() => Host.Build.Camera());
            Assert.Equal(3, PoolSystem.FindPool("CLOUD").transform.childCount);

            // The twins are made while BuildingAsset is set, as the knife is below, so they act as
            // prefabs.
            Engine.BuildingAsset = true;
            GameObject first = new GameObject("Twin"), second = new GameObject("Twin");
            Engine.BuildingAsset = false;
            first.Spawn();
            // The second twin's pool holds the second twin itself as its prefab, so two prefabs
            // sharing a name are not merged into one pool.
            Assert.Same(second, PoolSystem.GetPool(second).Prefab);
            Play.Restart();
        }

        [Fact]
        public void ObjectPoolManager_reuses_a_released_object_of_the_same_name()
        {
            ObjectPoolManager manager = null;
            Play.Scene(() =>
            {
                Engine.BuildingAsset = true;
                var knife = new GameObject("Knife");
                Engine.BuildingAsset = false;
                manager = Host.Build.Add<ObjectPoolManager>("Pool");
                // The knife is put into the manager's "objects" field, the list of prefabs that
                // GetObject looks up by name.
                Host.Build.Set(manager, "objects", new[] { knife });
            });
            GameObject first = manager.GetObject("Knife");
            // Until something is released, each request makes a new knife.
            Assert.NotSame(first, manager.GetObject("Knife"));
            manager.Release(first);
            // After Release the same knife comes back and is active again.
            Assert.Same(first, manager.GetObject("Knife"));
            Assert.True(first.activeSelf);
        }

        [Fact]
        public void A_table_loads_its_rows_from_json_and_finds_them_by_id()
        {
            TestRow dragon = TestRowObject.GetById("dragon");
            // The dragon row is a Boss with power 90 and a range whose max is 8.
            Assert.Equal((EnemyType.Boss, 90, 8f), (dragon.type, dragon.powerLevel, dragon.range.max));
            Assert.Equal(new[] { "coin", "gem" }, dragon.listReward);
            // An unknown id gives null rather than throwing.
            Assert.Null(TestRowObject.Ins.GetRow("ghost"));
            // GetTable returns rows in the order the ids are asked for, and ForEach visits slime
            // then dragon.
            Assert.Equal(new[] { "slime", "dragon" }, TestRowObject.Instance.GetTable(new[] { "slime", "dragon" }).Select(r => r.id));
            var ids = new List<string>();
            TestRowObject.instance.ForEach(row => ids.Add(row.id));
            Assert.Equal(new[] { "slime", "dragon" }, ids);
        }
    }
}
