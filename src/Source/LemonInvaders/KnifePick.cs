using Lemon;
using UnityEngine;
using VelvaLin.AudioSystem;
using VelvaLin.TabSystem;
using TMPro;
using LemonInvaders.GameDataTable;
using DG.Tweening;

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

        bool eyesItemUsed = false;
        bool isTouch = false;
        bool isInitedKnife = false;
        int knifeMax;
        int knifeCount;
        int currentDamageKnife;

        public int KnifeCount { get => knifeCount; set => knifeCount = value; }
        public int CurrentDamageKnife { get => currentDamageKnife; set => currentDamageKnife = value; }
        public bool EyesItemUsed { get => eyesItemUsed; set => eyesItemUsed = value; }

        private LemonInvaderWaveRow currentWaveData;
        private bool canShot;

        void Start()
        {
            currentDamageKnife = 1;
        }

        void OnEnable()
        {
        }

        void OnDeath(object obj)
        {
            knifeCount--;
            knifeAvatarObj.transform.DOScale(Vector3.one * 1.25f, 0.1f).onComplete += () => knifeAvatarObj.transform.DOScale(Vector3.one, 0.1f);
            if (knifeCount <= 0)
            {
                Debug.LogError("tangggg wave");
            }
        }

        void OnDisable()
        {
        }

        void OnWaveChage(object obj)
        {
            SetData();
        }

        public void SetData()
        {
            currentWaveData = GameManager.waveCurrent;
            Debug.LogError("setup here");
            knifeMax = knifeCount = currentWaveData.Knife;
            knifeCountText.text = knifeCount.ToString();
            if (GameDuration.Instance.CheckEquipedEyes())
            {
                guideLine.ShowGuideLine();
                targetGuide.gameObject.SetActive(true);
            }
        }

        void Update()
        {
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
                directionObj.transform.rotation = Quaternion.FromToRotation(directionObj.transform.position, posTouch);
                var position = knifeFollowMove.transform.position;
                position.x = posTouch.x;
                position.z = 0;
                knifeFollowMove.transform.position = position;
            }
        }

        void OnTouchUp()
        {
            if (isTouch)
            {
                knifeFollowMove.SetActive(false);
                Fire(isInitedKnife);
                isTouch = false;
            }
        }

        void Fire(bool isInitedKnife = true)
        {
            if (canShot)
            {
                var targetPos = directionObj.transform.position;
                Vector2 directionShot = -1 * (targetPos - knifeFollowMove.transform.position).normalized;
                var go = Instantiate(knifeBulletPrefab, knifeFollowMove.transform.position + (Vector3)directionShot * 10, directionObj.transform.rotation);
                go.GetComponent<KnifeBullet>().Fly(directionShot);
                if (isInitedKnife)
                    GameManager.Instance.OnInitedKnife(go);
                canShot = false;
            }
        }

        bool CheckTouchInKnifeContainer(Vector2 touchPos)
        {
            var pos = knifeFollowMove.transform.position;
            var rangeX = new Vector2(pos.x - 10, pos.x + 10);
            var rangeY = new Vector2(pos.y - 20, pos.y + 20);
            return touchPos.x >= rangeX.x && touchPos.x <= rangeX.y && touchPos.y >= rangeY.x && touchPos.y <= rangeY.y;
        }

        Vector2 WorldPoint(Vector2 touchPos)
        {
            return mainCam.ScreenToWorldPoint(touchPos);
        }
    }
}
