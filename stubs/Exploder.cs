// Stand-in for the Exploder mesh-shattering library: hides the tagged objects in range instead of shattering them.
using UnityEngine;

namespace Exploder
{
    public class ExploderObject : MonoBehaviour
    {
        public float Radius;
        public int TargetFragments;

        public void Explode()
        {
            Vector3 center = transform.position;
            int count = 0;
            foreach (GameObject obj in GameObject.FindGameObjectsWithTag("Exploder")) {
                Vector3 p = obj.transform.position;
                float dx = p.x - center.x, dy = p.y - center.y, dz = p.z - center.z;
                if (obj.activeSelf && dx * dx + dy * dy + dz * dz <= Radius * Radius) {
                    obj.SetActive(false);
                    count++;
                }
            }
            // TargetFragments is only printed here, while Exploder uses it to decide how many
            // pieces the meshes break into.
            Engine.Print("Exploder: " + count + " objects burst into " + TargetFragments + " fragments");
        }
    }

    public static class ExploderUtils
    {
        public static Vector3 GetCentroid(GameObject obj)
        {
            return obj.transform.position;
        }

        public static void SetActive(GameObject obj, bool status)
        {
            obj.SetActive(status);
        }
    }
}

namespace Exploder.Utils
{
    public class ExploderSingleton : MonoBehaviour
    {
        public static ExploderObject ExploderInstance;

        void Awake()
        {
            ExploderInstance = GetComponent<ExploderObject>();
        }
    }
}
