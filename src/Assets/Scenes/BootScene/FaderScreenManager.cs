using DG.Tweening;
using UnityEngine;

/// <summary>The black screen over the scene: FadeOut fades it away; processingFade while it fades.</summary>
public class FaderScreenManager : MonoBehaviour
{
    public static FaderScreenManager instance;

    [SerializeField] private CanvasGroup canvasGroup;
    [SerializeField] private float duration = 0.5f;

    public bool processingFade { get; private set; }

    private void Awake()
    {
        instance = this;
    }

    public void FadeOut()
    {
        processingFade = true;
        canvasGroup.blocksRaycasts = true;
        canvasGroup.DOFade(0f, duration).SetUpdate(true).OnComplete(() =>
        {
            canvasGroup.blocksRaycasts = false;
            processingFade = false;
        });
    }
}
