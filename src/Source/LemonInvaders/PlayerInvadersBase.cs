using LemonTrap;

namespace LemonInvaders
{
    public class PlayerInvadersBase : PlayerBase
    {
        protected override void Start()
        {
            IsIgnoreTrapDrop = true;
        }
    }
}
