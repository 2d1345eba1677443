// Stand-in for the rope physics plugin: a plain stand-in whose rope has no nodes to delete.
using UnityEngine;

public class UltimateRope : MonoBehaviour
{
    public void DeleteRope(bool bResetNodePositions)
    {
        Engine.Print("Rope: " + name + " deleted");
    }
}
