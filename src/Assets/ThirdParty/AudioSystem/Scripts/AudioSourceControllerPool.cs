/*
 * Keeps one static list of AudioSourceController instances so that sounds reuse pooled objects
 * instead of creating new ones each time. GetFromPool hands out the first entry that is not InUse.
 * While the list is below maxPool it creates a new one from the Resources prefab; otherwise it
 * reuses the first entry. PutInPool stops a controller, clears looping and moves it under
 * AudioManager.PoolFolder. Update, which another class must call, sweeps the list every
 * updateInterval seconds.
 */
using System.Collections.Generic;
using UnityEngine;

namespace VelvaLin.AudioSystem
{
    public class AudioSourceControllerPool
    {
        /// <summary>
        /// Entries stay in the list while inactive, so InUse, and not list membership, marks
        /// whether an entry is free.
        /// </summary>
        static List<AudioSourceController> listAudioSourceController = new List<AudioSourceController>();

        /// <summary>
        /// GetFromPool stops creating at this count, but PutInPool still appends outside
        /// controllers past it.
        /// </summary>
        public static int maxPool = 20;
        public static float updateInterval = 15f;
        static float lastTimeUpdate;

        public static AudioSourceController GetFromPool()
        {
            AudioSourceController res = null;
            for(int i = 0; i < listAudioSourceController.Count; i++)
            {
                if(!listAudioSourceController[i].InUse)
                {
                    listAudioSourceController[i].gameObject.SetActive(true);
                    res = listAudioSourceController[i];
                    break;
                }
            }

            if(res == null)
            {
                // When the pool is full, the entry at index 0 is stopped and handed out again, so
                // whatever it was playing is cut off.
                if(listAudioSourceController.Count >= maxPool)
                {
                    listAudioSourceController[0].Stop();
                    listAudioSourceController[0].gameObject.SetActive(true);
                    res = listAudioSourceController[0];
                }
                else
                {
                    GameObject audioSourceControllerPrefab = (GameObject)Resources.Load("AudioSourceController");
                    GameObject newAudioSourceController = GameObject.Instantiate(audioSourceControllerPrefab, Vector3.zero, Quaternion.identity, AudioManager.PoolFolder);
                    res = newAudioSourceController.GetComponent<AudioSourceController>();
                    AudioSystemUtility.ResetAudioSource(res.AudioSource);
                    listAudioSourceController.Add(res);
                }
            }

            return res;
        }

        public static void PutInPool(AudioSourceController audioSourceController)
        {
            audioSourceController.Stop();
            audioSourceController.Loop = false;
            audioSourceController.transform.SetParent(AudioManager.PoolFolder);
            // A listed controller is only deactivated; an unknown one is added to the list but
            // left active.
            if(listAudioSourceController.Contains(audioSourceController))
            {
                audioSourceController.gameObject.SetActive(false);
            }
            else
            {
                listAudioSourceController.Add(audioSourceController);
            }
        }

        public static void RemoveFromPool(AudioSourceController audioSourceController)
        {
            if(listAudioSourceController.Contains(audioSourceController))
            {
                listAudioSourceController.Remove(audioSourceController);
            }
        }

        public static void ClearPoolIfMaximum()
        {
            // Destroys only the single entry at index 0, and only when Count is at or above
            // maxPool, which frees one slot.
            if(listAudioSourceController.Count >= maxPool)
            {
                listAudioSourceController[0].Stop();
                GameObject.Destroy(listAudioSourceController[0].gameObject);
                listAudioSourceController.RemoveAt(0);
            }
        }

        public static void Update()
        {
            // lastTimeUpdate starts at 0, so the first sweep runs once Time.time reaches
            // updateInterval (15 s by default).
            if(Time.time - lastTimeUpdate < updateInterval)
            {
                return;
            }

            lastTimeUpdate = Time.time;
            for(int i = listAudioSourceController.Count - 1; i >= 0; i--)
            {
                // Idle or clip-less entries are stopped, unlooped and deactivated through
                // PutInPool, but they stay in the list.
                if(!listAudioSourceController[i].InUse || listAudioSourceController[i].AudioSource.clip == null)
                {
                    PutInPool(listAudioSourceController[i]);
                }
            }
        }
    }
}
