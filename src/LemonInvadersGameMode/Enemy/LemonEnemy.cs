/*
 * Declares a subclass that adds no members, inheriting everything from EnemyBase.
 */
using UnityEngine;

namespace LemonInvaders
{
    public class LemonEnemy : EnemyBase
    {
    }

}
