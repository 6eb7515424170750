/*
 * Builds a scene holding only a camera and one sprite with a FitHeightInScreen on it, lets frames
 * run, then checks the sprite's scale; x and y both end at 4, so the fit scales evenly.
 */
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class UiComponentTests
    {
        [Fact]
        public void FitHeightInScreen_scales_the_sprite_to_the_camera_height()
        {
            SpriteRenderer background = null;
            Play.Scene(() =>
            {
                Build.Camera(6f);
                background = Build.Add<SpriteRenderer>("Background");
                background.sprite = Sprite.Blank("bg", 100, 300);
                Build.Set(background.gameObject.AddComponent<UI.FitHeightInScreen>(), "spriteRenderer", background);
            });
            Play.Frames();
            Assert.Equal(4f, background.transform.localScale.y, 3);
            Assert.Equal(4f, background.transform.localScale.x, 3);
        }
    }
}
