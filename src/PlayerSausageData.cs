/*
 * Read-only record of whether a sausage was obtained and how many times, set once through the
 * constructor with false and zero as defaults.
 */
using UnityEngine;

public class PlayerSausageData
{
    //ソーセージ獲得したかどうか
    private bool getFlg;
    //獲得したカウント
    private int getCount;

    public PlayerSausageData(bool getFlg = false, int getCount = 0)
    {
        this.getFlg = getFlg;
        this.getCount = getCount;
    }

    public bool GetFlg
    {
        get
        {
            return getFlg;
        }
    }

    public int GetCount
    {
        get
        {
            return getCount;
        }
    }

}
