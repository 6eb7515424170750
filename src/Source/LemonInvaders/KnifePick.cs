/*
 * Turns mouse input into knife throws: a press inside a box around the knife starts aiming,
 * dragging slides the knife sideways while a guide line previews the shot, and release spawns a
 * KnifeBullet heading away from the aim pivot. One knife flies at a time, since canShot is cleared
 * on each throw and set again when KnifeBullet.onDeath arrives, which also lowers the count.
 * SetData loads the count from the current wave and must run first, because canShot starts false
 * and the count at zero, which blocks all input.
 */
using Lemon;
using UnityEngine;
using VelvaLin.AudioSystem;
using VelvaLin.TabSystem;
using TMPro;
using LemonInvaders.GameDataTable;
using DG.Tweening;
using VelvaLin.RxSystem;

namespace LemonInvaders
{
    public class KnifePick : MonoBehaviour
    {
        [SerializeField] GameObject knifeBulletPrefab;
        [SerializeField] GameObject knifeAvatarObj;
        [SerializeField] GameObject knifeFollowMove;
        [SerializeField] GameObject directionObj;
        [SerializeField] TextMeshProUGUI knifeCountText;
        Camera mainCam => Camera.main;
        [SerializeField] GuideLine guideLine;
        [SerializeField] Transform targetGuide;
        [SerializeField] GameObject knifePrefab;
        Disposable knifeDeathListener;

        bool eyesItemUsed = false;
        bool isTouch = false;
        bool isInitedKnife = false;
        int knifeMax;
        int knifeCount;
        int currentDamageKnife;

        /// <summary>
        /// Setting through the property also refreshes the on-screen count; writes to knifeCount
        /// directly must update the text themselves.
        /// </summary>
        public int KnifeCount { get => knifeCount; set { knifeCount = value; knifeCountText.text = value.ToString(); } }
        public int CurrentDamageKnife { get => currentDamageKnife; set => currentDamageKnife = value; }
        public bool EyesItemUsed { get => eyesItemUsed; set => eyesItemUsed = value; }
        /// <summary>The knife to pick up (KnifeController) that boosters and night drops bring.</summary>
        public GameObject Prefab => knifePrefab;

        private LemonInvaderWaveRow currentWaveData;
        private bool canShot;

        void Start()
        {
            currentDamageKnife = 1;
        }

        void OnEnable()
        {
            // onDeath is static and shared by every knife, so this listener is disposed in
            // OnDisable.
            knifeDeathListener = KnifeBullet.onDeath.Subscribe(OnDeath);
        }

        void OnDeath(object obj)
        {
            KnifeCount--;
            canShot = true;
            // Pulses the avatar to 1.25 times its size over 0.1 s, then tweens it back in another
            // 0.1 s.
            knifeAvatarObj.transform.DOScale(Vector3.one * 1.25f, 0.1f).onComplete += () => knifeAvatarObj.transform.DOScale(Vector3.one, 0.1f);
            if (knifeCount <= 0)
            {
                Debug.LogError("tangggg wave");
            }
        }

        void OnDisable()
        {
            knifeDeathListener.Dispose();
        }

        void OnWaveChange(object obj)
        {
            SetData();
        }

        public void SetData()
        {
            currentWaveData = UI.LemonInvadersManager.Instance.WaveCurrent;
            Debug.LogError("setup here");
            knifeMax = knifeCount = currentWaveData.Player_knife;
            canShot = true;
            knifeCountText.text = knifeCount.ToString();
            if (LemonManager.instance.IsSpawnLineCreator)
            {
                guideLine.Init();
                targetGuide.gameObject.SetActive(true);
            }
        }

        void Update()
        {
            // Each phase also needs knives left, so at zero no aim or throw can start.
            if (Input.GetMouseButtonDown(0) && knifeCount > 0)
            {
                OnTouchDown();
            }
            if (Input.GetMouseButton(0) && knifeCount > 0)
            {
                OnTouchDrag();
            }
            if (Input.GetMouseButtonUp(0) && knifeCount > 0)
            {
                OnTouchUp();
            }
        }

        void OnTouchDown()
        {
            var posTouch = WorldPoint(Input.mousePosition);
            isTouch = CheckTouchInKnifeContainer(posTouch);
        }

        void OnTouchDrag()
        {
            if (isTouch && knifeCount > 0)
            {
                knifeFollowMove.SetActive(true);
                var posTouch = WorldPoint(Input.mousePosition);
                // Turns the pivot so its up axis points at the touch's x on the knife's row, where
                // the knife is moved next.
                directionObj.transform.rotation = Quaternion.FromToRotation(Vector3.up, new Vector3(posTouch.x, knifeFollowMove.transform.position.y) - directionObj.transform.position);
                var position = knifeFollowMove.transform.position;
                position.x = posTouch.x;
                position.z = 0;
                knifeFollowMove.transform.position = position;
                // The aim runs from the pivot to the knife; the guide starts 10 units ahead of the
                // knife along it.
                Vector2 direction = (knifeFollowMove.transform.position - directionObj.transform.position).normalized;
                guideLine.UpdateGuideLine(knifeFollowMove.transform.position + (Vector3)direction * 10, direction);
            }
        }

        void OnTouchUp()
        {
            if (isTouch)
            {
                knifeFollowMove.SetActive(false);
                guideLine.Release();
                Fire(isInitedKnife);
                isTouch = false;
            }
        }

        void Fire(bool isInitedKnife = true)
        {
            if (canShot)
            {
                var targetPos = directionObj.transform.position;
                // Negating target minus knife gives the pivot-to-knife direction the guide showed;
                // the bullet spawns 10 units out along it with the pivot's rotation.
                Vector2 directionShot = -1 * (targetPos - knifeFollowMove.transform.position).normalized;
                var go = Instantiate(knifeBulletPrefab, knifeFollowMove.transform.position + (Vector3)directionShot * 10, directionObj.transform.rotation);
                go.GetComponent<KnifeBullet>().Fly(directionShot);
                go.GetComponent<KnifeBullet>().Damage = currentDamageKnife;
                // Stays false until OnDeath, so a release while a knife is flying throws nothing.
                canShot = false;
            }
        }

        bool CheckTouchInKnifeContainer(Vector2 touchPos)
        {
            var pos = knifeFollowMove.transform.position;
            var rangeX = new Vector2(pos.x - 10, pos.x + 10);
            var rangeY = new Vector2(pos.y - 20, pos.y + 20);
            // Accepts a box 20 units wide and 40 tall centered on the knife; with the knife at
            // (0,-30), x must lie in [-10,10] and y in [-50,-10].
            return touchPos.x >= rangeX.x && touchPos.x <= rangeX.y && touchPos.y >= rangeY.x && touchPos.y <= rangeY.y;
        }

        Vector2 WorldPoint(Vector2 touchPos)
        {
            return mainCam.ScreenToWorldPoint(touchPos);
        }
    }
}
