/*
 * Runs a timed trap cycle from Awake: the trap jumps to a random spawn point, shows a shrinking
 * warning with a sound, then swaps in the trap body with a second sound and calls TrapStart.
 * TrapStart schedules OnComplete, which spawns a one-second effect and destroys the trap;
 * subclasses may override these steps.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Lemon;
using UnityEngine;
using VelvaLin.AudioSystem;

namespace LemonTrap
{
    public abstract class TrapBase : MonoBehaviour 
    {
        /// <summary>
        /// Used twice: as the warning tween's length and as the delay before the active trap is
        /// destroyed, so with 2 the trap lives about 4 seconds.
        /// </summary>
        [SerializeField] private float warningTime;

        [SerializeField] private TrapMoveType trapMoveType;
        [SerializeField] private GameObject warningObject;
        [SerializeField] private GameObject trapBodyObject;
        [SerializeField] private GameObject destroyEF;
        [SerializeField] private GameObject[] trapPositon;

        [SerializeField, Header("Sound")] private AudioAsset soundWarning;
        [SerializeField] private AudioAsset soundActive;
        private LemonState lemonState;

        public LemonState LemonState { get; set; }
        public TrapMoveType TrapMoveStype { get; set; }

        private void Awake()
        {
            // The int overload excludes the upper bound, so any index from 0 to Length-1 can be
            // drawn.
            int 
                rnd = Random.Range(0, trapPositon.Length); 
                
                gameObject.SetActive(true);

                // With no spawn points the trap stays where it was placed, and the empty array is
                // never indexed.
                if (trapPositon.Length > 0)
                {
                    transform.position = trapPositon[rnd].transform.position;
                }

                warningObject.SetActive(true);
                soundWarning.Play();
                warningObject.transform.DOScale(0f, warningTime).OnComplete(() =>
                {
                    warningObject.SetActive(false);

                    trapBodyObject.SetActive(true);
                    soundActive.Play();
                    TrapStart();
                });

                $"---> AWAKE Done <---".Log();
        }

        public virtual void TrapWarningStart()
        {
            
        }

        public virtual IEnumerator Warning()
        {
            warningObject.SetActive(true);

            $"--->Warning<---".Log();
            yield return null;
        }

        public virtual void TrapStart()
        {
            Invoke(nameof(OnComplete), warningTime);


        }

        public virtual void OnComplete()
        {
            DestroyTrap();
        }

        public virtual void DestroyTrap()
        {
            Destroy(Instantiate(destroyEF, transform.position, Quaternion.identity), 1f);
            Destroy(gameObject);
        }

        public void DestroyYourSelf()
        {
            Destroy(gameObject);
        }
    }


}
