/*
 * Runs a slingshot with the mouse. Pressing spawns a bullet on the pad, dragging pulls the pad
 * toward the pointer within an angle window and length limit, and releasing launches the bullet
 * away from the pointer. isTouchDownValid links the three phases, so hold and release do nothing
 * unless the press passed the ammo and canFire check. A round is driven from outside through Init,
 * StartPlay and StopPlay.
 */
using VelvaLin.AudioSystem;
using UnityEngine;

namespace TomatoCrazy
{
    //Con súng của game tomato crazy mode
    public class Gun : MonoBehaviour
    {
        [SerializeField]
        public int maxBulletAmount;

        [SerializeField]
        public int currentBulletAmount;
        
        [SerializeField]
        public Bullet bulletPrefab;
        
        [SerializeField]
        public Transform bulletHolder;
        
        [SerializeField]
        public Transform barrel;

        [SerializeField]
        public SlingshotVisual slingshotVisual;
        
        [SerializeField]
        public float maxElongation;

        [SerializeField]
        public float fireRestSeconds;

        /// <summary>
        /// Start and StartPlay set this and StopPlay clears it. Together with ammo, it gates
        /// spawning a bullet on press.
        /// </summary>
        public bool canFire;

        [SerializeField] [Header("Sound")]
        private AudioAsset fireSfx;
        
        private bool isTouchDownValid;

        private Bullet bulletHolding;
        
        private float lastTimeFire;
        
        private Camera CurrentCamera => Camera.main;

        public int TotalBullets => currentBulletAmount;

        public bool InputDisabled { get; set; }
        
        //-----------------

        private void Start()
        {
            canFire = true;
        }

        private void Update()
        {
            if (InputDisabled)
                return;

            if (Input.GetMouseButtonDown(0))
            {
                OnTouchDown();
            }

            if (Input.GetMouseButton(0))
            {
                OnTouchStay();
            }

            if (Input.GetMouseButtonUp(0))
            {
                OnTouchUp();
            }
        }

        private void OnTouchDown()
        {
            if (!CheckConditionToFire())
                return;
            
            SpawnBulletAtPad();
            isTouchDownValid = true;
        }

        private void OnTouchStay()
        {
            if (!isTouchDownValid)
                return;
            
            var worldMousePos = ScreenPointToWorldPoint(Input.mousePosition);

            // Clamps the pointer to world y at or below 0, so the pad is never pulled above that
            // line.
            if (worldMousePos.y >= 0)
                worldMousePos = new Vector3(worldMousePos.x, 0, worldMousePos.z);
            
            Vector2 direction = barrel.position - worldMousePos;
            float angle = Vector2.Angle(direction, barrel.up);

            // Outside this window the pad stays where it was. The window rejects angles above 89.5
            // degrees from barrel.up and angles of at most 1 degree, which includes a pull exactly
            // along the barrel's axis.
            if (angle > 89.5f || angle <= 1f)
            {
                return;
            }

            // Example with the barrel at (0,-3), barrel.up (0,1) and maxElongation 2: a pointer at
            // (1,-6) gives direction (-1,3), an angle of about 18.4 degrees and a length of about
            // 3.16. The pad goes to (0,-5), on the barrel axis rather than toward the pointer.
            if (direction.magnitude > maxElongation)
            {
                bulletHolder.position = barrel.position + -barrel.up * maxElongation;
            }
            else
            {
                bulletHolder.position = worldMousePos;
            }

            bulletHolder.gameObject.SetActive(true);
        }

        private void OnTouchUp()
        {
            if (!isTouchDownValid)
                return;
            
            Fire();
        }
        
        private Vector3 ScreenPointToWorldPoint(Vector2 screenPoint)
        {
            return CurrentCamera.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, CurrentCamera.nearClipPlane));
        }

        private void SpawnBulletAtPad()
        {
            if (!CheckConditionToFire())
                return;
            
            bulletHolding = Instantiate(bulletPrefab, bulletHolder.transform.position,
                bulletHolder.transform.rotation, bulletHolder);
            // Parents the bullet at bulletHolder's origin so it follows the pad while dragged.
            bulletHolding.transform.localPosition = Vector3.zero;

            slingshotVisual.bulletHolder = bulletHolding.transform;
        }

        private bool CheckConditionToFire()
        {
            if (currentBulletAmount < 1)
                return false;
            
            return canFire;
        }

        private void Fire()
        {
            var worldMousePos = ScreenPointToWorldPoint(Input.mousePosition);
            if (worldMousePos.y >= 0)
                worldMousePos = new Vector3(worldMousePos.x, 0, worldMousePos.z);
            
            Vector3 direction = barrel.position - worldMousePos;
            float angle = Vector2.Angle(direction, barrel.up);
            Debug.DrawRay(barrel.position, direction, Color.red, 2);

            // Releasing at a rejected angle cancels the shot: the held bullet is destroyed, no
            // ammo is spent, and the next press spawns a new bullet.
            if (angle > 89.5f || angle <= 1f)
            {
                Bullet bulletToRemove = bulletHolder.GetComponentInChildren<Bullet>(true);
                Destroy(bulletToRemove.gameObject);
                bulletHolder.gameObject.SetActive(false);
                isTouchDownValid = false;

                return;
            }
            
            slingshotVisual.bulletHolder = null;
            // The raw pointer offset, not the clamped pad offset, becomes the flight direction, so
            // pulling further gives a faster bullet. The bullet must be unparented before
            // bulletHolder is deactivated, or it would be hidden with it.
            bulletHolding.Fly(direction);
            bulletHolding.transform.SetParent(null);
            bulletHolder.gameObject.SetActive(false);
            
            currentBulletAmount--;
            isTouchDownValid = false;
            
            fireSfx.Play();
        }

        /// <summary>The bullets of the level, from the level table.</summary>
        public void Init(int level)
        {
            maxBulletAmount = TomatoCrazyLevelTable.GetById(level).BulletAmount;
            currentBulletAmount = maxBulletAmount;
        }

        /// <summary>A new round: all the bullets, ready to fire.</summary>
        public void StartPlay()
        {
            currentBulletAmount = maxBulletAmount;
            canFire = true;
        }

        /// <summary>Ends the round: no more firing, the held and flying bullets are removed.</summary>
        public void StopPlay()
        {
            canFire = false;
            isTouchDownValid = false;
            slingshotVisual.bulletHolder = null;
            // Clears every Bullet that FindObjectsOfType returns, including ones already flying.
            foreach (var bullet in FindObjectsOfType<Bullet>())
                bullet.DestroySelfSilentImmediate();
            bulletHolder.gameObject.SetActive(false);
        }

        public void AddBullet(int amount)
        {
            // Adds without capping at maxBulletAmount.
            currentBulletAmount += amount;
        }
    }
}
