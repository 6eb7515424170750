using System;

namespace VelvaLin.FsmSystem
{
    /// <summary>The name the demos give the one graph.</summary>
    [Serializable]
    public class StateMachine : FsmGraph
    {
    }
}
