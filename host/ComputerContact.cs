// The physics' part for the computer's fighter: when its swing moves its tail, its hit bone touches the other fighter, as `hit 2` reports it.
using UnityEngine;

namespace Host
{
    public class ComputerContact : MonoBehaviour
    {
        Rigidbody tail;
        float lastSpeed;

        // Runs after NpcManager on the same object, so a swing's contact comes in its own frame.
        void Update()
        {
            PlayerInputManager computer = GetComponent<PlayerInputManager>();
            if (GameMain.playMode == PlayMode.BATTLE_MODE || computer.TailRigid == null)
            {
                return;
            }
            // Only a swing's force speeds the tail up; between swings it slows down.
            float speed = computer.TailRigid.velocity.magnitude;
            if (computer.TailRigid == tail && speed > lastSpeed)
            {
                Commands.Contact(2);
            }
            tail = computer.TailRigid;
            lastSpeed = speed;
        }
    }
}
