using VelvaLin.AudioSystem;
using VelvaLin.EventSystem;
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

        public bool canFire;

        [SerializeField] [Header("Sound")]
        private AudioAsset fireSfx;
        
        private bool isTouchDownValid;

        private Bullet bulletHolding;
        
        private float lastTimeFire;
        
        private Camera CurrentCamera => Camera.main;
        
        //-----------------

        private void Start()
        {
            canFire = true;
        }

        private void Update()
        {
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
            
            var wolrdMousePos = ScreenPointToWorldPoint(Input.mousePosition);

            if (wolrdMousePos.y >= 0)
                wolrdMousePos = new Vector3(wolrdMousePos.x, 0, wolrdMousePos.z);
            
            Vector2 direction = barrel.position - wolrdMousePos;
            float angle = Vector2.Angle(direction, barrel.up);

            if (angle > 89.5f || angle <= 1f)
            {
                return;
            }

            if (direction.magnitude > maxElongation)
            {
                bulletHolder.position = barrel.position + -barrel.up * maxElongation;
            }
            else
            {
                bulletHolder.position = wolrdMousePos;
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
            var wolrdMousePos = ScreenPointToWorldPoint(Input.mousePosition);
            if (wolrdMousePos.z < 0)
                wolrdMousePos = new Vector3(wolrdMousePos.x, wolrdMousePos.y, 0);
            
            Vector3 direction = barrel.position - wolrdMousePos;
            float angle = Vector2.Angle(direction, barrel.up);
            Debug.DrawRay(barrel.position, direction, Color.red, 2);

            if (angle > 89.5f || angle <= 1f)
            {
                Bullet bulletToRemove = bulletHolder.GetComponentInChildren<Bullet>();
                Destroy(bulletToRemove.gameObject);
                bulletHolder.gameObject.SetActive(false);
                isTouchDownValid = false;

                return;
            }
            
            slingshotVisual.bulletHolder = null;
            bulletHolding.Fly(direction);
            bulletHolding.transform.SetParent(null);
            bulletHolder.gameObject.SetActive(false);
            
            AudioController.PlayFx(bulletHolding.hitSfx);
            currentBulletAmount--;
            isTouchDownValid = false;
            
            GameEvents.Ins.EventPlayFx(fireSfx);
        }
    }
}
