/*
 * Spawned stones pile up in a list until ForceDespawnStones removes them, since stopping the loop
 * leaves them in place; StartSpawner and StopSpawner only control the timed loop.
 */
using System.Collections;
using System.Collections.Generic;
using Lemon;
using UnityEngine;

namespace LemonInvaders
{
    /// <summary>While a wave runs, flashing stones appear one after another at random spots of its area (decor); they all go at the wave's end.</summary>
    public class FlashingStonesSpawner : MonoBehaviour
    {
        [SerializeField] private GameObject stonePrefab;
        [SerializeField] private float interval = 3f;
        [SerializeField] private Vector2 area = new Vector2(15f, 25f);

        private readonly List<GameObject> stones = new List<GameObject>();
        private Coroutine spawning;

        public void StartSpawner()
        {
            // Stopping first keeps only one loop running, so calling StartSpawner twice doesn't
            // double the spawn rate.
            StopSpawner();
            spawning = StartCoroutine(Spawning());
        }

        public void StopSpawner()
        {
            if (spawning != null)
                StopCoroutine(spawning);
            spawning = null;
        }

        public void ForceDespawnStones()
        {
            // Each tracked stone is despawned and the list emptied, so a later call does nothing
            // until new stones spawn.
            foreach (GameObject stone in stones)
                stone.Despawn();
            stones.Clear();
        }

        private IEnumerator Spawning()
        {
            while (true)
            {
                // The wait comes before the spawn, so the first stone appears only after one
                // interval (3 s by default).
                yield return new WaitForSeconds(interval);
                GameObject stone = stonePrefab.Spawn(transform);
                // area holds half-extents: with (15, 25) a stone lands at x from -15 to 15 and y
                // from -25 to 25, relative to the spawner.
                stone.transform.localPosition = new Vector3(Random.Range(-area.x, area.x), Random.Range(-area.y, area.y));
                stones.Add(stone);
            }
        }
    }
}
