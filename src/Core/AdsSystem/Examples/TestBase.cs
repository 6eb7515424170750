/*
 * Holds one public message string, empty by default.
 */
using UnityEngine;
using VelvaLin.AdsSystem;

namespace VelvaLin.AdsSystem.Examples
{
    class TestBase
    {
        public string message = "";
    }
}
