// Stand-in for the standard assets' blur image effect: a plain stand-in that prints when it is switched.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class Blur : MonoBehaviour
    {
        void OnEnable()
        {
            Engine.Print("Blur: on");
        }

        void OnDisable()
        {
            Engine.Print("Blur: off");
        }
    }
}
