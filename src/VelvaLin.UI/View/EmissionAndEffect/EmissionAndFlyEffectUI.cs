/*
 * Animates a value as a burst of UI cells. The total is split into at most maxCell cells that
 * scatter around an emission point, then fly one after another along curved paths to a
 * destination, where they are destroyed. The public Play overloads that take positions work out
 * cameras and points, then call the camera-and-point Play. That Play starts a coroutine which
 * converts both points into cellContainer's local space, creates and values the cells, and
 * schedules each cell's DOTween sequences. A counter object shared by all cells of one Play tracks
 * how many are still flying, so onFinished runs after the last cell lands. Two overloads also
 * count a TextMeshPro number up.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using VelvaLin.AudioSystem;
using Utils = VelvaLin.SaveGameSystem.Utils;
using Random = UnityEngine.Random;
using DG.Tweening;
using GameItemSystem;
using TMPro;

namespace VelvaLin.UI
{
    public class EmissionAndFlyEffectUI : MonoBehaviour
    {
        [SerializeField]
        private RectTransform cellContainer = null;
        [SerializeField]
        protected GameObject cellPrefab = null;
        [SerializeField]
        private int defaultMaxCell = 10;

        [Header("Emission")]
        [SerializeField]
        private float minEmissionRadius = 100;
        [SerializeField]
        private float maxEmissionRadius = 200;
        [SerializeField]
        private float emissionDuration = 0.5f;
        [SerializeField]
        private AnimationCurve emissionEase = AnimationCurve.EaseInOut(0.0f, 0.0f, 1.0f, 1.0f);
        [SerializeField]
        private AudioAsset emissionSfx = null;

        [Header("Fly")]
        [SerializeField]
        private float delayFlyFromEmission = 0.5f;
        [SerializeField]
        private float totalDelayFlyBetweenCell = 1.0f;
        [SerializeField]
        private float flyDuration = 1.0f;
        [SerializeField]
        private AnimationCurve flyEase = AnimationCurve.EaseInOut(0.0f, 0.0f, 1.0f, 1.0f);
        [SerializeField]
        private AudioAsset cellFlyFinishedSfx = null;
        [SerializeField]
        private float cellFlyFinishedSfxRestTime = 0.1f;
        /// <summary>
        /// -1 marks that the landing sound has not played yet, so the first landing always plays
        /// it.
        /// </summary>
        private float lastTimePlayCellFlyFinishedSfx = -1;
        private RectTransform destFlyPoint = null;

        /// <summary>How many cells one emission sends.</summary>
        public int EmissionCount => defaultMaxCell;

        /// <summary>Sets where the cells added by AddCell fly to.</summary>
        public void Init(RectTransform destFlyPoint)
        {
            this.destFlyPoint = destFlyPoint;
        }

        /// <summary>Cells worth the game item's amount (JSON of a GameItemData; 1 when it has none), shown by the given effect, flown from this effect to the point set by Init.</summary>
        public void AddCell(GameItemEmissionAndFlyEffectUI gameItemEffect, string gameItemData, Action<long> onCellFinished, Action onFinished)
        {
            GameItemData data = JsonUtility.FromJson<GameItemData>(gameItemData);
            long cellValue = data.IsAmountUndefined() ? 1 : data.AmountLong;
            // Emission starts at this component's transform with maxCell 1, so the whole amount
            // travels as one cell; destFlyPoint stays null until Init has run, and the Play
            // overloads read destFlyPoint.gameObject.
            gameItemEffect.Play(data.id, transform, destFlyPoint, cellValue, 1, onCellFinished, onFinished);
        }

        protected void Reset()
        {
            // Unity calls Reset when the component is added or reset in the editor, so the
            // container defaults to this object's own RectTransform.
            cellContainer = this.GetComponent<RectTransform>();
        }
        /// <summary>
        /// Returns null for a Screen Space Overlay canvas and the shared GUI camera otherwise. The
        /// canvas is looked up from this component's transform root: its own Canvas, or else the
        /// first Canvas among its children, inactive ones included. gObj is not read.
        /// </summary>
        public Camera GetCanvasCamera(GameObject gObj)
        {
            RectTransform root = this.transform.root.GetComponent<RectTransform>();
            Canvas rootCanvas = root.GetComponent<Canvas>();

            if (rootCanvas == null)
            {
                rootCanvas = root.GetComponentInChildren<Canvas>(true);
            }

            if (rootCanvas.renderMode == RenderMode.ScreenSpaceOverlay)
            {
                return null;
            }
            else
            {
                return GUICamera.Instance.Camera;
            }
        }

        /// <summary>
        /// Picks a point on a random ring around the origin, with an angle from 0 to 360 degrees
        /// and a distance between minEmissionRadius and maxEmissionRadius; for example, radius 150
        /// at 90 degrees gives (0, 150).
        /// </summary>
        private Vector2 RandomEmissionOffset()
        {
            float angle = Random.Range(0.0f, 360.0f) * Mathf.Deg2Rad;
            float randomRange = Random.Range(minEmissionRadius, maxEmissionRadius);

            float x = randomRange * Mathf.Cos(angle);
            float y = randomRange * Mathf.Sin(angle);

            return new Vector2(x, y);
        }

        /// <summary>
        /// With a camera, the world point is projected through it and mapped into cellContainer
        /// with that camera. With null, the overlay case, it is projected through the GUI camera
        /// and mapped with a null camera. The Vector2 result widens to a Vector3 with z = 0.
        /// </summary>
        private Vector3 ConvertWorldPointToLocalPointInCellContainer(Camera camera, Vector3 worldPoint)
        {
            Vector2 localPoint;
            RectTransform rectTransform = cellContainer;

            if (camera != null)
            {
                Vector3 screenPoint = camera.WorldToScreenPoint(worldPoint);
                RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, screenPoint, camera, out localPoint);
            }
            else
            {
                Vector3 screenPoint = RectTransformUtility.WorldToScreenPoint(GUICamera.Instance.Camera, worldPoint);
                RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, screenPoint, null, out localPoint);
            }

            return localPoint;
        }
        public virtual GameObject CreateCell()
        {
            GameObject cell;

            // Without a prefab, an empty object that has only a RectTransform is used as the cell,
            // so the animation still runs but shows nothing.
            if (cellPrefab == null)
            {
                cell = new GameObject("-Cell");
                cell.AddComponent<RectTransform>();
            }
            else
            {
                cell = Instantiate(cellPrefab);
            }

            RectTransform cellRect = cell.GetComponent<RectTransform>();
            // With worldPositionStays false the cell keeps its local values, so callers can set
            // localPosition directly in the container's space.
            cellRect.SetParent(cellContainer, false);

            return cell;
        }
        /// <summary>
        /// Schedules one cell's flight. The start delay is delayFlyFromEmission plus this cell's
        /// place in the shared counter divided by cellCount, times totalDelayFlyBetweenCell. The
        /// post-increment also adds the cell to the count still flying. With defaults and cellCount
        /// 10, cell 0 starts at 0.5 s and cell 9 at 0.5 + 9/10 × 1.0 = 1.4 s.
        /// </summary>
        private void DoTweenCell(Transform cell, int cellCount, int cellIndex, long cellValue, Vector3 localDestFlyPoint, Action<long> onCellFinished, RefInt totalCellTweening)
        {
            Sequence s = DOTween.Sequence();
            s.AppendInterval(delayFlyFromEmission + totalCellTweening.value++ / (float)cellCount * totalDelayFlyBetweenCell);

            s.AppendCallback(delegate ()
            {
                cell.gameObject.SetActive(true);

                Vector3 startFlyPoint = cell.localPosition;
                Vector3 controlFlyPoint;

                // The first cell gets a control point pushed away from the destination by a random
                // radius, so it swings outward first. Later cells get a random control point
                // inside the box spanned by start and destination, with the destination's y
                // stretched by 1.3.
                if (cellIndex == 0)
                {
                    Vector3 direction = (startFlyPoint - localDestFlyPoint).normalized;
                    controlFlyPoint = startFlyPoint + direction * Random.Range(minEmissionRadius, maxEmissionRadius);
                }
                else
                {
                    System.Random rand = new System.Random();
                    int destX = (int)(localDestFlyPoint.x);
                    int startX = (int)(startFlyPoint.x);
                    int destY = (int)(localDestFlyPoint.y * 1.3f);
                    int startY = (int)(startFlyPoint.y);
                    // System.Random.Next returns the lower bound when both bounds are equal, so an
                    // axis where start and destination match keeps that coordinate.
                    controlFlyPoint = new Vector3(rand.Next(Math.Min(destX, startX), Math.Max(destX, startX)), rand.Next(Math.Min(destY, startY), Math.Max(destY, startY)), 0);
                }

                // The Catmull-Rom path passes the start, the control point, a point scaled 1.01
                // from the start about the container origin, and then the destination, so the cell
                // curves out and back near its start before heading off.
                cell.DOLocalPath(new Vector3[] { startFlyPoint, controlFlyPoint, startFlyPoint * 1.01f, localDestFlyPoint }, flyDuration, PathType.CatmullRom)
                    .SetEase(flyEase)
                    .OnComplete(delegate ()
                    {
                        // This is the wrapper built in Play, which also lowers the in-flight
                        // counter.
                        if (onCellFinished != null)
                        {
                            onCellFinished(cellValue);
                        }

                        if (cellFlyFinishedSfx != null)
                        {
                            // The landing sound is throttled to at most once per
                            // cellFlyFinishedSfxRestTime seconds of Time.time, so many cells
                            // landing together play it once.
                            if (lastTimePlayCellFlyFinishedSfx == -1 || (Time.time - lastTimePlayCellFlyFinishedSfx) >= cellFlyFinishedSfxRestTime)
                            {
                                cellFlyFinishedSfx.Play();
                                lastTimePlayCellFlyFinishedSfx = Time.time;
                            }
                        }

                        // The cell object is destroyed one second after it lands.
                        Destroy(cell.gameObject, 1);
                    });
            });
        }

        /// <summary>
        /// Counter object shared between the coroutine, DoTweenCell and every landing callback of
        /// one Play call, so they all read and change the same number.
        /// </summary>
        private class RefInt
        {
            public int value = 0;
        }
        /// <summary>
        /// The other position-based overloads end here. A null cellContainer throws, and a maxCell
        /// below 1 becomes 1. Both cameras follow GetCanvasCamera's convention, where null means an
        /// overlay canvas.
        /// </summary>
        public void Play(Camera cameraOfEmissionWorldPoint, Vector3 emissionWorldPoint,
            Camera canvasCameraOfDestFlyWorldPoint, Vector3 destFlyWorldPoint, long totalCellValue, int maxCell,
            Action<long> onCellFinished = null,
            Action onFinished = null)
        {
            if (cellContainer == null)
            {
                throw new Exception("Cell Container is null!");
            }

            if (cellPrefab == null)
            {
                Debug.LogWarning($"Cell Prefab is null! Create a default {typeof(RectTransform).Name}.");
            }

            if (maxCell < 1)
            {
                maxCell = 1;
            }

            // StartCoroutine runs the coroutine up to its first yield at once, so all cells are
            // created and scheduled before Play returns.
            StartCoroutine(EmitAndFlyCells());

            IEnumerator EmitAndFlyCells()
            {
                Vector3 localDestFlyPoint = ConvertWorldPointToLocalPointInCellContainer(canvasCameraOfDestFlyWorldPoint, destFlyWorldPoint);
                Vector3 localEmissionPoint = ConvertWorldPointToLocalPointInCellContainer(cameraOfEmissionWorldPoint, emissionWorldPoint);

                // Ceiling division: each cell carries averageValue and the last one carries what
                // is left. Total 25 with maxCell 10 gives 3, so eight cells of 3 and one of 1,
                // nine cells in all. Total 7 gives 1, so seven cells. A positive total never makes
                // more than maxCell cells.
                long averageValue = (totalCellValue + maxCell - 1) / maxCell;
                long cellValue = 0;
                long remainValue = totalCellValue;
                int cellCount = 0;
                RefInt totalCellTweening = new RefInt();

                if (emissionSfx != null)
                    emissionSfx.Play();

                while (remainValue > 0)
                {
                    cellCount++;
                    cellValue = 0;

                    if (remainValue >= averageValue)
                    {
                        cellValue = averageValue;

                        if (cellValue > remainValue)
                            cellValue = remainValue;

                        remainValue -= cellValue;
                    }
                    else
                    {
                        cellValue = remainValue;
                        remainValue = 0;
                    }

                    GameObject cell = CreateCell();
                    RectTransform cellRect = cell.GetComponent<RectTransform>();
                    // Each cell appears at one random ring point around the emission point and
                    // glides to another over emissionDuration. This runs alongside the fly
                    // sequence, whose start delay holds the cell before it flies.
                    cellRect.localPosition = localEmissionPoint + (Vector3)RandomEmissionOffset();
                    cellRect.localScale = Vector3.one;


                    Sequence seqEmissionCell = DOTween.Sequence();
                    seqEmissionCell.Append(cellRect
                        .DOLocalMove(localEmissionPoint + (Vector3)RandomEmissionOffset(), emissionDuration)
                        .SetEase(emissionEase));

                    // Wraps the caller's callback so that every landing lowers the shared counter.
                    // The counter reaches its full count inside this loop, before any tween can
                    // finish, so onFinished fires once, on the last landing.
                    Action<long> delayOnCellFinished = delegate (long v)
                    {
                        if (onCellFinished != null)
                        {
                            onCellFinished(v);
                        }

                        if (--totalCellTweening.value == 0 && onFinished != null)
                        {
                            onFinished();
                        }
                    };

                    // Delays are spaced by maxCell, not by the final cell count, so when fewer
                    // cells are made the launches finish before totalDelayFlyBetweenCell has fully
                    // elapsed.
                    DoTweenCell(cellRect, maxCell, cellCount - 1, cellValue, localDestFlyPoint, delayOnCellFinished, totalCellTweening);
                }

                // A total of zero or less makes no cells, so onFinished is called right away.
                if (cellCount == 0 && onFinished != null)
                {
                    onFinished();
                }

                yield return null;
            }
        }

        public void Play(Transform emissionPointOnCanvas, Transform destFlyPoint, long totalCellValue, int maxCell,
            Action<long> onCellFinished = null,
            Action onFinished = null)
        {
            // Both cameras come from GetCanvasCamera, so the emission point is treated as lying on
            // the same canvas as the destination.
            Play(GetCanvasCamera(destFlyPoint.gameObject), emissionPointOnCanvas.position,
                GetCanvasCamera(destFlyPoint.gameObject), destFlyPoint.position, totalCellValue, maxCell, onCellFinished, onFinished);
        }

        public void Play(Transform emissionPointOnCanvas, Transform destFlyPoint, long totalCellValue,
            Action<long> onCellFinished = null,
            Action onFinished = null)
        {
            Play(GetCanvasCamera(destFlyPoint.gameObject), emissionPointOnCanvas.position,
                GetCanvasCamera(destFlyPoint.gameObject), destFlyPoint.position, totalCellValue, defaultMaxCell, onCellFinished, onFinished);
        }


        public void Play(Camera cameraOfEmissionPoint, Vector3 emissionWorldPoint,
         Transform destFlyPoint, long totalCellValue, int maxCell,
         Action<long> onCellFinished = null,
         Action onFinished = null)
        {
            // The emission point may belong to any camera's world, for example a scene object,
            // while the destination is mapped through the canvas camera.
            Play(cameraOfEmissionPoint, emissionWorldPoint,
                GetCanvasCamera(destFlyPoint.gameObject), destFlyPoint.position, totalCellValue, maxCell, onCellFinished, onFinished);
        }

        public void Play(Camera cameraOfEmissionPoint, Vector3 emissionWorldPoint,
         Transform destFlyPoint, long totalCellValue,
         Action<long> onCellFinished = null,
         Action onFinished = null)
        {
            Play(cameraOfEmissionPoint, emissionWorldPoint,
                GetCanvasCamera(destFlyPoint.gameObject), destFlyPoint.position, totalCellValue, defaultMaxCell, onCellFinished, onFinished);
        }

        /// <summary>
        /// Besides flying the cells, counts textValue once from fromValue to fromValue +
        /// totalCellValue, without regard to individual landings.
        /// </summary>
        public void Play(Transform emissionPointOnCanvas, Transform destFlyPoint, long totalCellValue, TextMeshProUGUI textValue, long fromValue,
            Action<long> onCellFinished = null,
            Action onFinished = null)
        {
            Play(GetCanvasCamera(destFlyPoint.gameObject),
                emissionPointOnCanvas.position,
                GetCanvasCamera(destFlyPoint.gameObject),
                destFlyPoint.position,
                totalCellValue,
                defaultMaxCell,
                onCellFinished: onCellFinished,
                onFinished: onFinished);

            Sequence sequenceCounter = DOTween.Sequence();
            int counterFrames = defaultMaxCell - 1;
            // The time at which the last of defaultMaxCell cells lands, made of the start delay,
            // the flight and that cell's share of the spread; with defaults, 0.5 + 1.0 + 1.0 ×
            // 9/10 = 2.4 s. The count then runs for that same length with OutExpo.
            float boundaryTime = (delayFlyFromEmission + flyDuration + (totalDelayFlyBetweenCell * (counterFrames / (float)defaultMaxCell)));


            sequenceCounter.AppendInterval(boundaryTime);
            sequenceCounter.AppendCallback(delegate ()
            {
                long value = fromValue;
                long toValue = fromValue + totalCellValue;
                DOTween.To(() => value, x => value = x, toValue, boundaryTime)
                .SetEase(Ease.OutExpo)
                .OnUpdate(delegate ()
                {
                    textValue.text = value.ToString();
                }).OnComplete(delegate ()
                {
                    // After the count, the text pulses without end: colour, alpha and a 1.3× scale
                    // each yoyo every 0.5 s.
                    textValue.DOColor(new Color(1.0f, 0.8244226f, 0.0f, 1.0f), 0.5f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
                    textValue.DOFade(1.0f, 0.5f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
                    textValue.transform.DOScale(Vector3.one * 1.3f, 0.5f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
                });

            });
        }

        /// <summary>
        /// Counts on each landing instead, with each cell adding its value to a running total that
        /// starts at fromValue.
        /// </summary>
        public void Play(Transform emissionPointOnCanvas, Transform destFlyPoint, long totalCellValue, TextMeshProUGUI textValue, long fromValue)
        {
            long countedValue = fromValue;
            Play(emissionPointOnCanvas, destFlyPoint, totalCellValue, onCellFinished: delegate (long cellValue)
            {
                // Each step starts from whatever the text shows, so textValue must hold an integer
                // string, or long.Parse throws.
                long fromValue = long.Parse(textValue.text);
                long toValue = countedValue += cellValue;

                // Kills tweens that target the text and its transform, which stops the pulse loops
                // from the previous landing before the next 0.1 s count.
                textValue.DOKill();
                textValue.transform.DOKill();

                long value = fromValue;
                DOTween.To(() => value, x => value = x, toValue, 0.1f).OnUpdate(delegate ()
                {
                    textValue.text = value.ToString();

                }).OnComplete(delegate ()
                {
                    textValue.DOColor(new Color(1.0f, 0.8244226f, 0.0f, 1.0f), 0.5f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
                    textValue.DOFade(1.0f, 0.5f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
                    textValue.transform.DOScale(Vector3.one * 1.3f, 0.5f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
                });

            });
        }
    }
}
