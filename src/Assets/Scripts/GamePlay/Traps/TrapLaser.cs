/*
 * A laser trap that stays in place and destroys itself a fixed time after it starts.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;
using Lemon;
using VelvaLin.AudioSystem;

namespace LemonTrap
{
    public class TrapLaser : TrapBase
    {
        [SerializeField] private float timeLive;
        
           public override void TrapStart()
        {
            base.TrapStart();
            // Cancels any pending Invoke of OnComplete on this component before the timed wait
            // begins.
            CancelInvoke(nameof(OnComplete));

            $"TrapLaser Start".Log(); 

            StartCoroutine(WaitToComplete());
        }

        private IEnumerator WaitToComplete()
        {
            // WaitForSeconds uses scaled time, so a timeLive of 2 lasts two seconds only at a time
            // scale of 1.
            yield return new WaitForSeconds(timeLive);
            DestroyTrap();
        }

        public TrapLaser()
        {
            TrapMoveStype = TrapMoveType.Stay;
        }
    }
}
