/*
 * Builds two named states whose enter events log a message and registers them with a serialized
 * state machine in Awake. Each frame, pressing K or L switches between them by name.
 */
using UnityEngine;

namespace VelvaLin.FsmSystem
{
	public class TestFsmSystem2 : MonoBehaviour
	{
		[SerializeField] private StateMachine stateMachine;

		private void Awake()
		{
			var state1 = new State("State 1");
			var state2 = new State("State 2");
			
			state1.EventListenerOnEnter += State1_OnStateEnter;
			state2.EventListenerOnEnter += State2_OnStateEnter;

			stateMachine.AddState(state1);
			stateMachine.AddState(state2);
		}

		private void Start()
		{
		}

		private void Update()
		{
			// States are looked up by the names given to their constructors, so these strings must
			// match.
			if (Input.GetKeyDown(KeyCode.K)) stateMachine.ChangeState("State 1");
			if (Input.GetKeyDown(KeyCode.L)) stateMachine.ChangeState("State 2");
		}

		private void State1_OnStateEnter()
		{
			Debug.Log("Enter State: State 1");
		}
		private void State2_OnStateEnter()
		{
			Debug.Log("Enter State: State 2");
		}
	}
}
