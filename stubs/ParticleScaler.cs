// Stand-in for the particle scaler script: scales the particle systems below it.
using UnityEngine;

public class ParticleScaler : MonoBehaviour
{
    public float particleScale = 1;

    public void ScaleLegacySystems(float scaleFactor)
    {
        // The engine stand-in has no legacy particle systems: nothing to scale.
    }

    public void ScaleShurikenSystems(float scaleFactor)
    {
        ParticleSystem[] systems = GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem system in systems) {
            system.startSize *= scaleFactor;
        }
        particleScale *= scaleFactor;
        Engine.Print("ParticleScaler: " + name + " scaled " + systems.Length + " particle systems by " + scaleFactor);
    }
}
