using LemonTrap;

namespace LemonInvaders
{
    public class PlayerInvadersBase : PlayerBase
    {
        protected override void Start()
        {
            IsIgnoreTrapDrop = true;
        }

        /// <summary>Each round (continue included) brings the player back whole.</summary>
        private void OnEnable()
        {
            Revive();
        }
    }
}
