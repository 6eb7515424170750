/*
 * Holds one serializable data row of a trap id, a float time range and five integer trap values;
 * Unity writes the private serialized fields, while other code reads them only through getter-only
 * properties.
 */
using System;
using UnityEngine;

namespace LemonTrap.GameDataTable
{
    [Serializable]
    public class LemonTrapRow
    {
        [SerializeField] private int trapId;
        [SerializeField] private float timeFrom;
        [SerializeField] private float timeTo;
        [SerializeField] private int trapKnife;
        [SerializeField] private int trapMeteorite;
        [SerializeField] private int trapSaw;
        [SerializeField] private int trapFire;
        [SerializeField] private int trapLaser;
        /// <summary>
        /// LemonTrapTable's GetRowId returns this value as the row's id.
        /// </summary>
        public int TrapId => trapId;
        public float TimeFrom => timeFrom;
        public float TimeTo => timeTo;
        public int TrapKnife => trapKnife;
        public int TrapMeteorite => trapMeteorite;
        public int TrapSaw => trapSaw;
        public int TrapFire => trapFire;
        public int TrapLaser => trapLaser;
    }
}
