/*
 * Before a window opens, moves its Canvas in front of canvases already recorded in shared static
 * registries, grouped by render mode. ApplyWindowSortingBeforeOpen caches this window's Canvas and
 * picks the registry that matches its render mode. It walks that registry's buckets from the
 * highest key down, handing each bucket to ApplyWindowSortingBeforeOpen_Internal. That method
 * compares this canvas against the bucket's top canvas and, depending on sortingConfig flags,
 * raises its sibling index, sortingOrder or z position, then re-files it under its new key.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace VelvaLin.WindowSystem
{
	public partial class Window
	{
		/// <summary>
		/// Screen Space Overlay canvases, keyed by sortingOrder; each list holds every registered
		/// canvas that shares that order.
		/// </summary>
		private static Dictionary<int, List<Canvas>> dictWindowUseSortingScreenSpaceOverlay = new Dictionary<int, List<Canvas>>();
        /// <summary>
        /// Screen Space Camera canvases, keyed first by the root canvas's GameObject name and then
        /// by sortingOrder, so only windows under the same root are compared.
        /// </summary>
        private static Dictionary<string, Dictionary<int, List<Canvas>>> dictWindowUseSortingScreenSpaceCamera = new Dictionary<string, Dictionary<int, List<Canvas>>>();
        /// <summary>
        /// World Space canvases, keyed by root canvas name and then by world z position truncated
        /// to int, so a z of -2.7 is filed under -2.
        /// </summary>
        private static Dictionary<string, Dictionary<int, List<Canvas>>> dictWindowUseSortingWorldSpace = new Dictionary<string, Dictionary<int, List<Canvas>>>();

		private static RenderMode GetCanvasRenderMode(Canvas canvas)
		{
			return canvas.renderMode;
		}

        private void ApplyWindowSortingBeforeOpen()
        {
            // The Canvas lookup runs only once per window; if it finds nothing, the null result is
            // kept and every later call returns early.
            if (!isTryGetCanvas)
            {
                isTryGetCanvas = true;
                canvasOfThis = GetComponent<Canvas>();
            }

            if (canvasOfThis == null)
            {
                return;
            }

            // Sorting runs only when the window asks for an exclusive layer; other windows keep
            // whatever order they already have.
            if (sortingConfig.WindowExclusiveLayer)
            {
                var renderMode = GetCanvasRenderMode(canvasOfThis);
                
                if (renderMode == RenderMode.ScreenSpaceOverlay)
                {
                    ApplyWindowSortingBeforeOpen_ScreenSpaceOverlay();
                }
                else if (renderMode == RenderMode.ScreenSpaceCamera)
                {
                    ApplyWindowSortingBeforeOpen_ScreenSpaceCamera();
                }
                else if (renderMode == RenderMode.WorldSpace)
                {
                    ApplyWindowSortingBeforeOpen_WorldSpace();
                }   
            }
        }

        private void ApplyWindowSortingBeforeOpen_ScreenSpaceOverlay()
        {
            // The keys are copied into a list because the Internal step can add or remove keys in
            // this dictionary while the loop runs.
            var orderInLayers = dictWindowUseSortingScreenSpaceOverlay.Keys.OrderByDescending(e => e).ToList();
            
            foreach (var orderInLayer in orderInLayers)
            {
                // A key from the snapshot may have been removed by an earlier iteration once its
                // list became empty, so missing keys are skipped.
                if (!dictWindowUseSortingScreenSpaceOverlay.TryGetValue(orderInLayer, out var listCanvas)) continue;
                ApplyWindowSortingBeforeOpen_Internal(listCanvas, RenderMode.ScreenSpaceOverlay);
            }
        }

        private void ApplyWindowSortingBeforeOpen_ScreenSpaceCamera()
        {
            // Camera and World Space registries are looked up by the root canvas's name, so two
            // roots with the same name share one bucket set.
            var canvasRootName = canvasOfThis.rootCanvas.gameObject.name;
            
            if (dictWindowUseSortingScreenSpaceCamera.ContainsKey(canvasRootName))
            {
                var orderInLayers = dictWindowUseSortingScreenSpaceCamera[canvasRootName].Keys
                    .OrderByDescending(e => e).ToList();
                
                foreach (var orderInLayer in orderInLayers)
                {
                    if (!dictWindowUseSortingScreenSpaceCamera[canvasRootName].TryGetValue(orderInLayer, out var listCanvas)) continue;
                    ApplyWindowSortingBeforeOpen_Internal(listCanvas, RenderMode.ScreenSpaceCamera);
                }
            }
        }

        private void ApplyWindowSortingBeforeOpen_WorldSpace()
        {
            var canvasRootName = canvasOfThis.rootCanvas.gameObject.name;
            
            if (dictWindowUseSortingWorldSpace.ContainsKey(canvasRootName))
            {
                var orderInLayers = dictWindowUseSortingWorldSpace[canvasRootName].Keys
                    .OrderByDescending(e => e).ToList();
                
                foreach (var orderInLayer in orderInLayers)
                {
                    if (!dictWindowUseSortingWorldSpace[canvasRootName].TryGetValue(orderInLayer, out var listCanvas)) continue;
                    ApplyWindowSortingBeforeOpen_Internal(listCanvas, RenderMode.WorldSpace);
                }
            }
        }
        
        private void ApplyWindowSortingBeforeOpen_Internal(List<Canvas> listCanvas, RenderMode renderMode)
        {
			// Ranks the bucket's canvases by sortingOrder plus sibling index and takes the
			// highest; order 5 at index 2 (7) beats order 6 at index 0 (6). First throws if the
			// list is empty.
			var topCanvas = listCanvas.OrderByDescending(e => e.sortingOrder + e.transform.GetSiblingIndex()).First();
			
			// When this window already leads the bucket, nothing changes for it; the return ends
			// only this bucket, and the caller goes on to the next key.
			if (topCanvas == canvasOfThis)
			{
				return;
			}

			var topCanvasRenderMode = GetCanvasRenderMode(topCanvas);
			
			// Overlay and Camera top canvases both use ScreenSpaceOverlaySortingOptionFlags;
			// renderMode, not the top canvas's mode, chooses which registry gets updated below.
			if (topCanvasRenderMode == RenderMode.ScreenSpaceOverlay || topCanvasRenderMode == RenderMode.ScreenSpaceCamera)
			{
				if (sortingConfig.ScreenSpaceOverlaySortingOptionFlags != SortingOptionFlags.DoNotUseThisValue)
				{
					if ((sortingConfig.ScreenSpaceOverlaySortingOptionFlags & SortingOptionFlags.SetAsLastSibling) != 0)
					{
						if (topCanvas != canvasOfThis)
						{
							canvasOfThis.transform.SetAsLastSibling();
						}
					}
					
					// With SyncAboveOrderInLayer the target is one past the top canvas's order;
					// with SyncBelowOrderInLayer it is one below. With neither, the target equals
					// the top's order, and a canvas already above the top is left alone.
					if ((sortingConfig.ScreenSpaceOverlaySortingOptionFlags & SortingOptionFlags.SyncOrderInLayer) != 0)
					{
						var orderInLayerOrigin = canvasOfThis.sortingOrder;

						var orderInLayerTarget = topCanvas.sortingOrder;

						if ((sortingConfig.ScreenSpaceOverlaySortingOptionFlags & SortingOptionFlags.SyncAboveOrderInLayer) != 0)
						{
							orderInLayerTarget += 1;
						}
						else if ((sortingConfig.ScreenSpaceOverlaySortingOptionFlags & SortingOptionFlags.SyncBelowOrderInLayer) != 0)
						{
							orderInLayerTarget -= 1;
						}
						else
						{
							if (canvasOfThis.sortingOrder > topCanvas.sortingOrder)
							{
								//Over the top, do nofthing...
								return;
							}
						}

						// Example: top order 10, this order 3, Above flag set, so the target is 11
						// and diff is 8. Every Canvas found by ForeachDeep then gets +8, which
						// keeps nested canvases in the same order relative to each other.
						int diff = orderInLayerTarget - orderInLayerOrigin;

						if (diff != 0)
						{
							if (renderMode == RenderMode.ScreenSpaceOverlay)
							{
								// The indexer assumes this canvas was registered under its current
								// sortingOrder. The canvas is moved to the target key, and empty
								// lists are dropped so their keys stop being visited.
								var listOld = dictWindowUseSortingScreenSpaceOverlay[orderInLayerOrigin];
								listOld.Remove(canvasOfThis);
								if (listOld.Count == 0)
								{
									dictWindowUseSortingScreenSpaceOverlay.Remove(orderInLayerOrigin);
								}

								List<Canvas> listNew;
								if (dictWindowUseSortingScreenSpaceOverlay.ContainsKey(orderInLayerTarget))
								{
									listNew = dictWindowUseSortingScreenSpaceOverlay[orderInLayerTarget];
								}
								else
								{
									listNew = new List<Canvas>(4);
									dictWindowUseSortingScreenSpaceOverlay.Add(orderInLayerTarget, listNew);
								}
								listNew.Add(canvasOfThis);

								// The registry holds only the window's own Canvas, but the shift
								// covers every Canvas that ForeachDeep reaches from this window.
								this.ForeachDeep(c =>
								{
									var canvas = c.GetComponent<Canvas>();
									if (canvas)
									{
										canvas.sortingOrder += diff;
									}
								}, true, true);
							}
							else if (renderMode == RenderMode.ScreenSpaceCamera)
							{
								var canvasRootName = canvasOfThis.rootCanvas.gameObject.name;
								
								var listOld = dictWindowUseSortingScreenSpaceCamera[canvasRootName][orderInLayerOrigin];
								listOld.Remove(canvasOfThis);
								if (listOld.Count == 0)
								{
									dictWindowUseSortingScreenSpaceCamera[canvasRootName].Remove(orderInLayerOrigin);
								}

								List<Canvas> listNew;
								// The root's inner dictionary is created here if no window under
								// this root has been registered yet.
								if (dictWindowUseSortingScreenSpaceCamera.ContainsKey(canvasRootName))
								{
									if (dictWindowUseSortingScreenSpaceCamera[canvasRootName].ContainsKey(orderInLayerTarget))
									{
										listNew = dictWindowUseSortingScreenSpaceCamera[canvasRootName][orderInLayerTarget];
									}
									else
									{
										listNew = new List<Canvas>(4);
										dictWindowUseSortingScreenSpaceCamera[canvasRootName].Add(orderInLayerTarget, listNew);
									}
								}
								else
								{
									listNew = new List<Canvas>(4);
									dictWindowUseSortingScreenSpaceCamera.Add(canvasRootName, new Dictionary<int, List<Canvas>>());
									dictWindowUseSortingScreenSpaceCamera[canvasRootName].Add(orderInLayerTarget, listNew);
								}
								listNew.Add(canvasOfThis);

								this.ForeachDeep(c =>
								{
									var canvas = c.GetComponent<Canvas>();
									if (canvas)
									{
										canvas.sortingOrder += diff;
									}
								}, true, true);
							}
						}
					}
				}
			}
			else if (topCanvasRenderMode == RenderMode.WorldSpace)
			{
				if (sortingConfig.WorldSpaceSortingOptionFlags != SortingOptionFlags.DoNotUseThisValue)
				{
					if ((sortingConfig.WorldSpaceSortingOptionFlags & SortingOptionFlags.SetAsLastSibling) != 0)
					{
						if (topCanvas != canvasOfThis)
						{
							canvasOfThis.transform.SetAsLastSibling();
						}
					}
					
					// World Space ordering uses z instead of sortingOrder, and a lower z counts as
					// above: the Above target is the top's z minus the configured offset.
					float zOrigin = canvasOfThis.transform.position.z;
					float zTarget = zOrigin;

					if ((sortingConfig.WorldSpaceSortingOptionFlags & SortingOptionFlags.SyncOrderInLayer) != 0)
					{
						if ((sortingConfig.WorldSpaceSortingOptionFlags & SortingOptionFlags.SyncAboveOrderInLayer) != 0)
						{
							zTarget = topCanvas.transform.position.z - sortingConfig.GetWorldSpaceZPositionOffset();
						}
						else if ((sortingConfig.WorldSpaceSortingOptionFlags & SortingOptionFlags.SyncBelowOrderInLayer) != 0)
						{
							zTarget = topCanvas.transform.position.z + sortingConfig.GetWorldSpaceZPositionOffset();
						}
						else
						{
							// When neither Above nor Below is set, a canvas already at a lower z
							// than the top is left in place; otherwise it goes to the same place
							// as with Above.
							if (canvasOfThis.transform.position.z < topCanvas.transform.position.z)
							{
								//Over the top, do nofthing...
								return;
							}

							zTarget = topCanvas.transform.position.z - sortingConfig.GetWorldSpaceZPositionOffset();
						}

						float diff = zTarget - zOrigin;
						
						// Mathf.Approximately skips moves too small to matter as floats, but the
						// registry keys are truncated ints, so a move can change the key or leave
						// it the same.
						if (!Mathf.Approximately(diff, 0.0f))
						{
							var canvasRootName = canvasOfThis.rootCanvas.gameObject.name;
							
							List<Canvas> listOld;
							if (dictWindowUseSortingWorldSpace.ContainsKey(canvasRootName))
							{
								// The old entry is removed only if it can be found under the
								// truncated origin z; a canvas that was never registered is simply
								// added at the target.
								if (dictWindowUseSortingWorldSpace[canvasRootName].ContainsKey((int) zOrigin))
								{
									listOld = dictWindowUseSortingWorldSpace[canvasRootName][(int) zOrigin];
									listOld.Remove(canvasOfThis);
									if (listOld.Count == 0)
									{
										dictWindowUseSortingWorldSpace[canvasRootName].Remove((int) zOrigin);
									}
								}
							}
							
							List<Canvas> listNew;
							if (dictWindowUseSortingWorldSpace.ContainsKey(canvasRootName))
							{
								if (dictWindowUseSortingWorldSpace[canvasRootName].ContainsKey((int) zTarget))
								{
									listNew = dictWindowUseSortingWorldSpace[canvasRootName][(int) zTarget];
								}
								else
								{
									listNew = new List<Canvas>(4);
									dictWindowUseSortingWorldSpace[canvasRootName].Add((int) zTarget, listNew);
								}
							}
							else
							{
								listNew = new List<Canvas>(4);
								dictWindowUseSortingWorldSpace.Add(canvasRootName, new Dictionary<int, List<Canvas>>());
								dictWindowUseSortingWorldSpace[canvasRootName].Add((int) zTarget, listNew);
							}
							listNew.Add(canvasOfThis);

							// Every Canvas reached by ForeachDeep moves by the same z delta, so
							// nested canvases keep their relative depth.
							this.ForeachDeep(c =>
							{
								var canvas = c.GetComponent<Canvas>();
								if (canvas)
								{
									var pos = canvas.transform.position;
									pos.z += diff;
									canvas.transform.position = pos;
								}
							}, true, true);
						}
					}
					else
					{
						// Without SyncOrderInLayer the window is pulled forward only. It moves to
						// the top's z minus the offset when it lies behind that point, and only
						// this window's own canvas moves, not its nested ones.
						zTarget = topCanvas.transform.position.z - sortingConfig.GetWorldSpaceZPositionOffset();
						
						if (canvasOfThis.transform.position.z > zTarget)
						{
							var canvasRootName = canvasOfThis.rootCanvas.gameObject.name;
							
							// The z is overwritten directly rather than shifted by a delta; x and
							// y keep their current values.
							canvasOfThis.transform.position = new Vector3(canvasOfThis.transform.position.x,
								canvasOfThis.transform.position.y,
								zTarget);
							
							List<Canvas> listOld;
							if (dictWindowUseSortingWorldSpace.ContainsKey(canvasRootName))
							{
								if (dictWindowUseSortingWorldSpace[canvasRootName].ContainsKey((int) zOrigin))
								{
									listOld = dictWindowUseSortingWorldSpace[canvasRootName][(int) zOrigin];
									listOld.Remove(canvasOfThis);
									if (listOld.Count == 0)
									{
										dictWindowUseSortingWorldSpace[canvasRootName].Remove((int) zOrigin);
									}
								}
							}

							List<Canvas> listNew;
							if (dictWindowUseSortingWorldSpace.ContainsKey(canvasRootName))
							{
								if (dictWindowUseSortingWorldSpace[canvasRootName].ContainsKey((int) zTarget))
								{
									listNew = dictWindowUseSortingWorldSpace[canvasRootName][(int) zTarget];
								}
								else
								{
									listNew = new List<Canvas>(4);
									dictWindowUseSortingWorldSpace[canvasRootName].Add((int) zTarget, listNew);
								}
							}
							else
							{
								listNew = new List<Canvas>(4);
								dictWindowUseSortingWorldSpace.Add(canvasRootName, new Dictionary<int, List<Canvas>>());
								dictWindowUseSortingWorldSpace[canvasRootName].Add((int) zTarget, listNew);
							}
							listNew.Add(canvasOfThis);
						}
					}
				}
			}
        }
	}
}
