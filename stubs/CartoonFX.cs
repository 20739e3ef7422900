// Stand-ins for two scripts of the Cartoon FX effects package: plain MonoBehaviours, since
// nothing is drawn here.
using UnityEngine;

namespace CartoonFX
{
    public class CFXR_Effect : MonoBehaviour { }
}

public class CFX_Demo_Translate : MonoBehaviour { }
