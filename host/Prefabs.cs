// Blank placeholder prefabs for the sausages: the children that the data and the scripts name.
using UnityEngine;

namespace Host
{
    public static class Prefabs
    {
        public static void Register()
        {
            foreach (SausageData data in CommonConst.SAUSAGE_DATA_LIST)
            {
                Resources.Register(data.PrefabName, Sausage(data));
            }
        }

        // The prefab root holds the model (child 0) with the hit and tail bones and the mesh.
        public static GameObject Sausage(SausageData data)
        {
            GameObject root = Make.Obj(data.PrefabName.Substring(data.PrefabName.LastIndexOf('/') + 1), null, false);
            foreach (string bone in new[] { data.HitRigid, data.TailRigid })
            {
                GameObject obj = Make.Path(root.transform, bone);
                obj.AddComponent<Rigidbody>();
                obj.AddComponent<BoxCollider>();
            }
            Make.Path(root.transform, data.Mesh).AddComponent<SkinnedMeshRenderer>();
            if (data.No == 15)
            {
                Make.Obj("Rope", root.transform).AddComponent<UltimateRope>();
            }
            if (data.Rare == CommonConst.Rare.Legendary)
            {
                Effects(root, data);
            }
            return root;
        }

        // Legendary sausages carry particles that SausageEffectController shrinks on Select and
        // Collection; sausage 26 has its fire circle at the path GachaManager names.
        static void Effects(GameObject root, SausageData data)
        {
            Transform model = root.transform.GetChild(0);
            string fire = data.No == 26 ? "joint3/WFXMR_Fire Natural Circle (No Smoke)" : "Flame";
            GameObject flame = Make.Path(model, fire);
            flame.AddComponent<ParticleSystem>();
            flame.AddComponent<ParticleScaler>();
            GameObject mist = Make.Obj("Fire Mist", model);
            mist.AddComponent<ParticleScaler>();
            GameObject collectionMist = Make.Obj("Collection Mist", model, false);
            SausageEffectController effects = root.AddComponent<SausageEffectController>();
            effects.particleList = new[] { flame, mist };
            effects.collectionParticleList = new[] { collectionMist };
        }
    }
}
