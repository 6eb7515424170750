/*
 * Shows a game item's icon on every cell of the fly effect. Each Play looks the item up in
 * GameItemTable, stores its icon and then calls the base Play. The base creates all cells before
 * returning, so every cell of that call gets this icon. The overloads only fill in canvas cameras,
 * positions and EmissionCount as the cell limit.
 */
using System;
using GameItemSystem;
using UnityEngine;
using Utils = VelvaLin.SaveGameSystem.Utils;


namespace VelvaLin.UI
{
    public class GameItemEmissionAndFlyEffectUI : EmissionAndFlyEffectUI
    {
        private Sprite currentGameItemIcon = null;

        /// <summary>
        /// The cell must have a child named Icon with an Image. When the item or its icon is not
        /// found, the prefab's own sprite stays.
        /// </summary>
        public override GameObject CreateCell()
        {
            GameObject cell = base.CreateCell();
            Transform cellImage = cell.transform.Find("Icon");
            UnityEngine.UI.Image image = cellImage.GetComponent<UnityEngine.UI.Image>();

            if (currentGameItemIcon != null)
                image.sprite = currentGameItemIcon;

            return cell;
        }
        public void Play(string gameItemId, Camera canvasCameraOfEmissionWorldPoint, Vector3 emissionWorldPoint,
            Camera canvasCameraOfDestFlyWorldPoint, Vector3 destFlyWorldPoint, long totalCellValue, int maxCell,
            Action<long> onCellFinished = null,
            Action onFinished = null)
        {
            // An unknown id leaves the icon null, and the icon stays set for cells made after this
            // call.
            currentGameItemIcon = GameItemTable.GetById(gameItemId)?.Icon;
            base.Play(canvasCameraOfEmissionWorldPoint, emissionWorldPoint,
                      canvasCameraOfDestFlyWorldPoint, destFlyWorldPoint,
                      totalCellValue, maxCell,
                      onCellFinished: onCellFinished,
                      onFinished: onFinished);
        }

        public void Play(string gameItemId,
            Transform emissionPoint, Transform destFlyPoint, long totalCellValue, int maxCell,
            Action<long> onCellFinished = null,
           Action onFinished = null)
        {
            Play(gameItemId,
                GetCanvasCamera(emissionPoint?.gameObject),
                emissionPoint.position,
                GetCanvasCamera(destFlyPoint.gameObject),
                destFlyPoint.position,
                totalCellValue,
                maxCell,
                onCellFinished: onCellFinished,
                onFinished: onFinished);
        }


        public void Play(string gameItemId,
           Transform emissionPoint, Transform destFlyPoint, long totalCellValue,
           Action<long> onCellFinished = null,
          Action onFinished = null)
        {
            Play(gameItemId,
                emissionPoint,
                destFlyPoint,
                totalCellValue,
                EmissionCount,
                onCellFinished: onCellFinished,
                onFinished: onFinished);
        }

    }
}
