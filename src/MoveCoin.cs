/*
 * One second and a half after Start, moves this object toward the point given by movePointTran and
 * spins it to 180° about z.
 */
using UnityEngine;
using System.Collections;

public class MoveCoin : MonoBehaviour
{

    public Transform movePointTran;
    public Camera camera3d;
    public Camera camera2d;

    // Use this for initialization
    void Start()
    {

        MoveStart();

    }
    //移動スタート
    public void MoveStart()
    {
        StartCoroutine(CoinMove());
    }
    private IEnumerator CoinMove()
    {
        //コイン出るまで待つ
        yield return new WaitForSeconds(1.5f);

        // The round trip through camera2d keeps the same point, after which z is forced to 0.2.
        Vector3 mainPos = camera2d.WorldToScreenPoint(movePointTran.position);
        mainPos = camera2d.ScreenToWorldPoint(mainPos);
        mainPos.z = 0.2f;

        //コインアウトアニメ
        iTween.MoveTo(gameObject, iTween.Hash("position", mainPos, "easeType", "easeOutQuad", "time", 1f, "delay", UnityEngine.Random.Range(0f, 1f)));
        // The rotation draws its own random delay, separate from the move's, so the two tweens can
        // start apart.
        iTween.RotateTo(gameObject, iTween.Hash("x", 0, "y", 0, "z", 180, "easeType", "easeOutQuad", "delay", UnityEngine.Random.Range(0f, 1f)));
    }
}
