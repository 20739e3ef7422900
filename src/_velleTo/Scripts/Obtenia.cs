/*
 * Wraps Debug.LogFormat so that these messages appear only when Debug.isDebugBuild is true.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.InputSystem;
using UnityEngine.Events;
using System.Runtime.Serialization.Json;
using SaveLoad7gen;

namespace _velleTo.Scripts
{
    public class Obtenia
    {
        public static void Log(string format, params object[] args)
        {
            if ( Debug.isDebugBuild ){
                Debug.LogFormat(format, args);
            }
        }
    }
}
