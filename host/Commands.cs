// The host's commands: the touch layer, physics contacts, keys, time and the screen print.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using PigeonCoopToolkit.Effects.Trails;
using UnityEngine;

namespace Host
{
    public static class Commands
    {
        /// <summary>
        /// Trims the line and skips it when it is empty or starts with "#". It then splits at the
        /// first space into a command word and an argument, trimmed again. For example, "tap  UI
        /// Root/Title/PlayBtn " gives the command "tap" and the argument "UI Root/Title/PlayBtn". A
        /// word with no case prints a message, while a bad number or key name throws out of Run.
        /// </summary>
        public static void Run(string line)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                return;
            }
            int space = line.IndexOf(' ');
            string command = space < 0 ? line : line.Substring(0, space);
            string arg = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
            switch (command)
            {
                // Only "tap" clicks the mouse and sends OnClick with no value; press and release
                // send OnPress with true or false and no click.
                case "tap": Touch(arg, "OnClick", null, true); break;
                case "press": Touch(arg, "OnPress", true, false); break;
                case "release": Touch(arg, "OnPress", false, false); break;
                case "hit":
                    // int.Parse throws on a non-number. The player number is read now, but Contact
                    // is handed to Engine.Frame as a callback, not called directly.
                    int n = int.Parse(arg);
                    Engine.Frame(() => Contact(n));
                    break;
                case "center": Center(arg); break;
                case "key":
                    // The key name is parsed ignoring case, so "space" and "Space" give the same
                    // KeyCode; an unknown name throws before any key is pressed. One frame follows
                    // the press.
                    Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
                    Engine.Frame();
                    break;
                // Parsed with the invariant culture, so "0.5" means half a second whatever the
                // machine's locale.
                case "wait": Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture)); break;
                case "show": Show(); break;
                case "quit": Application.Quit(); break;
                default: Engine.Print("unknown command: " + command); break;
            }
        }

        // Active objects by path ("UI Root/Title/PlayBtn"), matched whole or by their last parts.
        public static GameObject Find(string name)
        {
            // Scans every object and skips the inactive ones. A name matches a whole path or a
            // tail after a "/", so "PlayBtn" matches "UI Root/Title/PlayBtn" but not "UI
            // Root/Title/XPlayBtn". The first tappable match returns at once; otherwise the first
            // match of any kind is kept, and null means nothing matched.
            GameObject found = null;
            foreach (GameObject obj in Engine.Objects)
            {
                if (!obj.activeInHierarchy)
                {
                    continue;
                }
                string path = PathOf(obj.transform);
                if (path == name || path.EndsWith("/" + name))
                {
                    if (Tappable(obj))
                    {
                        return obj;
                    }
                    // ?? keeps the earliest non-tappable match, so a later non-tappable one never
                    // replaces it.
                    found = found ?? obj;
                }
            }
            return found;
        }

        static void Touch(string name, string message, object value, bool click)
        {
            // The object is found before the frame, but its collider is checked inside the frame
            // callback, so the check sees the state at that frame rather than at the time the
            // command was typed.
            GameObject obj = Find(name);
            if (obj == null)
            {
                Engine.Print("nothing to touch: " + name);
                return;
            }
            if (click)
            {
                Input.ClickMouse();
            }
            Engine.Frame(() =>
            {
                Collider collider = obj.GetComponent<Collider>();
                // An object with no collider at all is still touched; only a collider that exists
                // but is disabled stops the message.
                if (collider != null && !collider.enabled)
                {
                    Engine.Print("not tappable now: " + name);
                }
                else
                {
                    // DontRequireReceiver means an object with no handler for the message just
                    // ignores it instead of raising an error.
                    obj.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
                }
            });
        }

        // Player n's hit bone touches the other fighter (or the tutorial log), moving with the
        // velocity that n's swing gave its tail bone.
        public static void Contact(int n)
        {
            // n == 1 makes player 1 the attacker; any other number, not only 2, makes player 2
            // attack.
            BattleManager battle = ManagerBase<BattleManager>.Instance;
            PlayerInputManager attacker = n == 1 ? battle.player1InputManager : battle.player2InputManager;
            PlayerInputManager defender = n == 1 ? battle.player2InputManager : battle.player1InputManager;
            int attackerNo = n == 1 ? GameMain.player1Sausage : GameMain.player2Sausage;
            int defenderNo = n == 1 ? GameMain.player2Sausage : GameMain.player1Sausage;
            // The bone is the child named by the HitRigid entry of the attacker's sausage, indexed
            // by the GameMain sausage number of that player.
            Transform bone = attacker.Sausage.transform.FindChild(CommonConst.SAUSAGE_DATA_LIST[attackerNo].HitRigid);
            // When the defender has no Sausage, the target is whatever object is named
            // TutorialLog; a missing or inactive target prints a message and changes nothing.
            GameObject target = defender.Sausage != null
                ? defender.Sausage.transform.FindChild(CommonConst.SAUSAGE_DATA_LIST[defenderNo].HitRigid).gameObject
                : GameObject.Find("TutorialLog");
            if (target == null || !target.activeInHierarchy)
            {
                Engine.Print("nothing to hit");
                return;
            }
            // The tail's velocity is copied onto the hit bone before the message, so the collision
            // handler reads the swing speed from the bone's own Rigidbody.
            bone.GetComponent<Rigidbody>().velocity = attacker.TailRigid.velocity;
            // The physics step is not involved: OnCollisionEnter is called by message with a
            // Collision built from the target and its Rigidbody.
            bone.gameObject.SendMessage("OnCollisionEnter", new Collision(target, target.GetComponent<Rigidbody>()));
        }

        static void Center(string name)
        {
            GameObject item = Find(name);
            // The centering component is looked up on the item's parent, not on the item, so the
            // item must be a direct child of the UICenterOnChild holder.
            UICenterOnChild center = item == null ? null : item.transform.parent.GetComponent<UICenterOnChild>();
            if (center == null)
            {
                Engine.Print("nothing to center: " + name);
                return;
            }
            // CenterOn runs inside the next frame with the item that was found now.
            Engine.Frame(() => center.CenterOn(item.transform));
        }

        static bool Tappable(GameObject obj)
        {
            Collider collider = obj.GetComponent<Collider>();
            // Tappable only when the object has a UIButtonMessage and either has no collider or
            // has an enabled one; this is the same collider rule that Touch applies.
            return obj.GetComponent<UIButtonMessage>() != null && (collider == null || collider.enabled);
        }

        static string PathOf(Transform t)
        {
            // Walks up to the root and joins the names with "/": Title under UI Root gives "UI
            // Root/Title".
            return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
        }

        static void Show()
        {
            // Prints the scene name, then a line for each label, sprite and 3D object among the
            // active objects, and last a single line listing the tappable paths.
            Engine.Print("scene: " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            List<string> taps = new List<string>();
            foreach (GameObject obj in Engine.Objects.Where(o => o.activeInHierarchy))
            {
                string path = PathOf(obj.transform);
                UILabel label = obj.GetComponent<UILabel>();
                if (label != null)
                {
                    Engine.Print("  " + path + ": \"" + label.text + "\"");
                }
                UISprite sprite = obj.GetComponent<UISprite>();
                if (sprite != null)
                {
                    // The fill is shown only below 1, with at most two decimals, so 0.456 prints "
                    // fill 0.46" and a full sprite shows nothing.
                    Engine.Print("  " + path + ": [" + sprite.spriteName + "]" + (sprite.fillAmount < 1f ? " fill " + sprite.fillAmount.ToString("0.##", CultureInfo.InvariantCulture) : string.Empty));
                }
                // The 3D side: what renders outside the UI, and a trail while it emits.
                TrailRenderer_Base trail = obj.GetComponent<TrailRenderer_Base>();
                // The first path segment decides the side: anything not under "UI Root" that has a
                // Renderer, or a trail that is emitting, is listed with its world position.
                if (path.Split('/')[0] != "UI Root" && (obj.GetComponent<Renderer>() != null || (trail != null && trail.Emit)))
                {
                    Vector3 at = obj.transform.position;
                    TankAlwaysForward tank = obj.GetComponent<TankAlwaysForward>();
                    Engine.Print("  " + path + ": at " + Numbers(at.x, at.y, at.z)
                        + (tank != null ? " trail material offset " + Numbers(tank.TrailMaterial.mainTextureOffset.x, tank.TrailMaterial.mainTextureOffset.y) : string.Empty));
                }
                if (Tappable(obj))
                {
                    taps.Add(path);
                }
            }
            Engine.Print("  tap: " + string.Join(", ", taps));
        }

        static string Numbers(params float[] values)
        {
            // Each value gets at most two decimals with the invariant culture, so (0, 0, -5.43)
            // prints "(0, 0, -5.43)".
            return "(" + string.Join(", ", values.Select(v => v.ToString("0.##", CultureInfo.InvariantCulture))) + ")";
        }
    }
}
