// Stand-in for the trail renderer package: records the points a trail would draw.
using System.Collections.Generic;
using UnityEngine;

namespace PigeonCoopToolkit.Effects.Trails
{
    public class TrailRenderer_Base : MonoBehaviour
    {
        const int MaxPoints = 30;

        public bool Emit;

        [System.NonSerialized]
        List<Vector3> points = new List<Vector3>();

        void Update()
        {
            if (!Emit) {
                return;
            }
            // Only the last 30 positions are kept, one per frame while Emit is set; nothing is
            // drawn.
            points.Add(transform.position);
            if (points.Count > MaxPoints) {
                points.RemoveAt(0);
            }
        }

        public void Translate(Vector3 t)
        {
            for (int i = 0; i < points.Count; i++) {
                points[i] = points[i] + t;
            }
            Engine.Print("Trail: " + name + " shifted " + points.Count + " points by " + t);
        }
    }

    public class Trail : TrailRenderer_Base
    {
    }

    public class SmokeTrail : TrailRenderer_Base
    {
    }
}
