using UnityEngine;

namespace TomatoFeeding
{
    /// <summary>The glow shown over the foods while a mission item is dragged.</summary>
    public class DishSelectionManager : MonoBehaviour
    {
        [SerializeField] private GameObject sfxChiOp;

        public static DishSelectionManager Ins { get; private set; }

        private void Awake()
        {
            Ins = this;
        }

        public void ActiveShowSFXChiOp(bool active)
        {
            sfxChiOp.SetActive(active);
        }
    }
}
