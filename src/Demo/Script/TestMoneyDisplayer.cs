/*
 * Hooks two UI buttons to a MoneyDisplayer: one adds 200 with the effect shown, the other adds 300
 * and also passes a world-space camera and transform so the effect can start from that object.
 */
using GameItemSystem;
using UnityEngine;
using UnityEngine.UI;

namespace MoneyDisplayerSystem.Demo
{
    public class TestMoneyDisplayer : MonoBehaviour
    {
        [SerializeField] private Button buttonPlusCoin;
        [SerializeField] private MoneyDisplayer coinDisplayer;

        [Header("Cam&ObjInWorld")]
        [SerializeField] private Button buttonPlusCoinFromObjectInWorld;
        [SerializeField] private Camera cameraOfObjectInWorld;
        [SerializeField] private Transform emissionPointOnWorld;

        private void Awake()
        {
            // Both listeners are registered in Awake, so both serialized buttons must be assigned
            // in the inspector or Awake fails at the first missing one.
            buttonPlusCoin.onClick.AddListener(ButtonPlusCoin_OnClick);
            buttonPlusCoinFromObjectInWorld.onClick.AddListener(ButtonPlusCoinFromObjectInWorld_OnClick);
        }

        private void ButtonPlusCoin_OnClick()
        {
            coinDisplayer.Add(200, showEffect: true);
        }

        private void ButtonPlusCoinFromObjectInWorld_OnClick()
        {
            coinDisplayer.Add(300, null, cameraOfObjectInWorld, emissionPointOnWorld, showEffect: true);
        }
    }
}
