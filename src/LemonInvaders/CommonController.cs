using System;
using UnityEngine;

namespace LemonInvaders
{
    /// <summary>A fighter of the round (the player or an enemy): the health and speed it starts with, and what its death sets off.</summary>
    public class CommonController : MonoBehaviour
    {
        public Action deathAcion;

        public int Health { get; private set; }
        public float Speed { get; private set; }

        public void Init(int hp, float speed)
        {
            Health = hp;
            Speed = speed;
        }
    }
}
