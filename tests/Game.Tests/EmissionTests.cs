/*
 * Drives the emission-and-fly effect through a test scene and checks its cells: how many are
 * spawned, where they start, when they reach the destination and when they are removed. Each test
 * rebuilds the scene with Play.Scene before it looks anything up, because the helpers find objects
 * by name in the current scene. Two tests call the effect's Play overloads directly. One counts
 * the landing callbacks to check how an amount is split, and one reads a text counter frame by
 * frame.
 */
using System.Collections.Generic;
using System.Linq;
using GameItemSystem;
using Host;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using VelvaLin.UI;
using Xunit;

namespace Game.Tests
{
    public class EmissionTests
    {
        /// <summary>
        /// Returns the local position, because the tests compare it with the cells' own
        /// localPosition values.
        /// </summary>
        static Vector3 At(string name) => Player.Find(name).transform.localPosition;

        /// <summary>
        /// Enumerating a Transform yields only its direct children, so this sees cells only while
        /// they are parented under the effect object; the list is empty once they are gone.
        /// </summary>
        static List<Transform> Cells() => Player.Find("GameItemEmissionAndFlyEffectUI").transform.Cast<Transform>().ToList();

        // job 3: the demo's button emits its cells around the source; each flies to the destination and lands there
        [Fact]
        public void TestEmissionAndFlyEffect_button_emits_cells_from_the_source_that_all_land_on_the_destination()
        {
            Play.Scene(TestEmissionAndFlyEffectScene.Build);
            var player = new Player();
            player.Run("click ButtonCollect");
            // A tenth of a second lets the cells appear while they are still scattered, before
            // they have flown.
            player.Run("wait 0.1");
            var cells = Cells();
            Assert.Equal(Object.FindObjectOfType<EmissionAndFlyEffectUI>().EmissionCount, cells.Count);
            // Every cell starts within 200 units of the source; the extra 0.01 covers float
            // rounding for a cell at the edge of the spread.
            Assert.All(cells, c => Assert.InRange(Vector3.Distance(c.localPosition, At("EmissionAndFlyEffectUI")), 0f, 200.01f));
            player.Run("wait 1");
            // At 1.1 s after the click, no cell has reached the destination yet.
            Assert.All(cells, c => Assert.True(Vector3.Distance(c.localPosition, At("DestFlyPoint")) > 1f));
            player.Run("wait 0.6");
            // By 1.7 s, every cell sits on the destination to two decimal places.
            Assert.All(cells, c => Assert.Equal(0f, Vector3.Distance(c.localPosition, At("DestFlyPoint")), 2));
            player.Run("wait 1");
            // One more second later, the cells have been removed from under the effect object.
            Assert.Empty(Cells());
        }

        // the amount sent is split into cells whose values, reported once per landing cell, add up to it
        [Fact]
        public void Cells_values_add_up_to_the_amount_sent()
        {
            Play.Scene(TestEmissionAndFlyEffectScene.Build);
            var emission = Object.FindObjectOfType<EmissionAndFlyEffectUI>();
            var effect = Object.FindObjectOfType<GameItemEmissionAndFlyEffectUI>();
            var item = new GameItemData { id = "coin" };
            item.SetAmount(250L);
            var landed = new List<long>();
            // The coin item goes in as JsonUtility JSON; its 250, plus the 1000 passed to Play
            // below, gives the 1250 checked at the end.
            emission.AddCell(effect, JsonUtility.ToJson(item), landed.Add, null);
            effect.Play(emission.transform, Player.Find("DestFlyPoint").transform, 1000, 10, landed.Add);
            Play.Frames(2);
            int sent = Cells().Count;
            // More than ten cells exist, so the 1250 is spread over many landings.
            Assert.True(sent > 10);
            Play.Frames(60);
            // Nothing lands in the first 62 frames, so the callbacks come only from landings, not
            // from spawning.
            Assert.Empty(landed);
            Play.Frames(90);
            Assert.Equal(sent, landed.Count);
            // Each landing cell reports once, and the values sum to 250 + 1000 = 1250.
            Assert.Equal(1250, landed.Sum());
        }

        // a large amount goes out in at most maxCell cells of the item's icon, seen while they scatter, flying one after
        // another; the end is told once the last has landed
        [Fact]
        public void A_large_amount_flies_in_maxCell_staggered_cells_of_the_item_and_ends_when_the_last_lands()
        {
            Play.Scene(TestEmissionAndFlyEffectScene.Build);
            var effect = Object.FindObjectOfType<GameItemEmissionAndFlyEffectUI>();
            var landed = new List<long>();
            int landedAtEnd = -1;
            effect.Play("Knife", Player.Find("EmissionAndFlyEffectUI").transform, Player.Find("DestFlyPoint").transform, 5000, 10, landed.Add, () => landedAtEnd = landed.Count);
            Play.Frames(6);
            var cells = Cells();
            Assert.Equal(10, cells.Count);
            Assert.All(cells, c => Assert.True(c.gameObject.activeInHierarchy));
            Assert.All(cells, c => Assert.Equal("knife", c.Find("Icon").GetComponent<Image>().sprite.name));
            Play.Frames(90);
            Assert.InRange(landed.Count, 1, 9);
            Assert.Equal(-1, landedAtEnd);
            Play.Frames(60);
            Assert.Equal(10, landedAtEnd);
            Assert.Equal(5000, landed.Sum());
        }

        // the text overload that counts by each landing cell counts up to the amount without going back
        [Fact]
        public void Text_counted_by_each_landing_cell_only_goes_up_to_the_new_amount()
        {
            Play.Scene(TestEmissionAndFlyEffectScene.Build);
            var text = Build.Rect("Count", Player.Find("Canvas").transform, 200, 100).gameObject.AddComponent<TextMeshProUGUI>();
            text.text = "100";
            Object.FindObjectOfType<GameItemEmissionAndFlyEffectUI>().Play(Player.Find("EmissionAndFlyEffectUI").transform, text.transform, 1000, text, 100);
            var seen = new List<long>();
            for (int i = 0; i < 360; i++)
            {
                Play.Frames();
                seen.Add(long.Parse(text.text));
            }
            // Ordering the readings must leave them unchanged, so the text never counts back down
            // between frames.
            Assert.Equal(seen.OrderBy(v => v), seen);
            Assert.Equal(1100, seen.Last());
        }
    }
}
