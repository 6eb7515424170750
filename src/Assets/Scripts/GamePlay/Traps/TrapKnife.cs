/*
 * Knife trap: keeps the base trap cycle, with move type set to Stay.
 */
using Lemon;
using UnityEngine;
using VelvaLin.AudioSystem;

namespace LemonTrap
{
    public class TrapKnife : TrapBase
    {
        public TrapKnife()
        {
            TrapMoveStype = TrapMoveType.Stay;            
        }
    }
}
