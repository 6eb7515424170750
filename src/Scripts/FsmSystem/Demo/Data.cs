/*
 * Serializable holder for a private, serialized list of FsmGraph.
 */
using System.Collections.Generic;
using UnityEngine;

namespace VelvaLin.FsmSystem.Demo
{
    [System.Serializable]
    public class Data
    {
        [SerializeField] List<FsmGraph> listGraph;
    }
}
