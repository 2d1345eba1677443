// The TrailDemo scene: a tank that drives forward with its trails, shifts sideways and fires.
using PigeonCoopToolkit.Effects.Trails;
using UnityEngine;

namespace Host
{
    public static class TrailDemoScene
    {
        public static void Build()
        {
            GameObject tank = Make.Obj("Tank");
            // The Renderer, the forward mover and the translator all sit on the tank root, and the
            // tracks and exhaust are its children, so they move with it.
            tank.AddComponent<Renderer>();
            TankAlwaysForward forward = tank.AddComponent<TankAlwaysForward>();
            forward.TrailMaterial = new Material();
            forward.Speed = 0.05f;
            forward.TrailSpeed = 0.01f;
            TankTranslator translator = tank.AddComponent<TankTranslator>();
            translator.TranslateDistance = 1f;
            translator.TrailTranslationEnabled = true;
            GameObject left = Make.Obj("LeftTrack", tank.transform);
            // The tracks sit one unit to the left and right of centre and one unit back, in the
            // tank's local space.
            left.transform.localPosition = new Vector3(-1f, 0f, -1f);
            left.AddComponent<Trail>().Emit = true;
            GameObject right = Make.Obj("RightTrack", tank.transform);
            right.transform.localPosition = new Vector3(1f, 0f, -1f);
            right.AddComponent<Trail>().Emit = true;
            GameObject smoke = Make.Obj("Exhaust", tank.transform);
            // The exhaust sits one unit up and 1.5 units back.
            smoke.transform.localPosition = new Vector3(0f, 1f, -1.5f);
            smoke.AddComponent<SmokeTrail>().Emit = true;

            // The Animation with its Fire clip is added before TankWeaponController, so it already
            // exists when that component's Awake runs.
            tank.AddComponent<Animation>().AddClip("Fire", 0.5f);
            TankWeaponController weapon = tank.AddComponent<TankWeaponController>();
            weapon.Nozzle = Make.Obj("Nozzle", tank.transform).transform;
            // The nozzle sits one unit up and two units forward of the tank's centre.
            weapon.Nozzle.localPosition = new Vector3(0f, 1f, 2f);
            // An active asset, so that each shot is awake and flies at once.
            GameObject shell = Make.Obj("Projectile");
            shell.AddComponent<Renderer>();
            // ProjectilePrefab holds the TankProjectile component of the shell, not the GameObject
            // itself.
            weapon.ProjectilePrefab = shell.AddComponent<TankProjectile>();
            weapon.ProjectilePrefab.Speed = 10f;
            weapon.ProjectilePrefab.Lifetime = 2f;
            // The shell stays in the scene as an object of its own and is also registered under
            // Host/Projectile.
            Resources.Register("Host/Projectile", shell);
        }
    }
}
