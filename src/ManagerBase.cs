/*
 * Gives each manager type a single instance found lazily: the first read of Instance searches the
 * scene with FindObjectOfType and caches the result, and it logs an error and returns null when
 * none exists.
 */
using UnityEngine;

/// <summary>
/// Manager基底クラス
/// </summary>
public abstract class ManagerBase<T> : MonoBehaviour where T : MonoBehaviour
{
    #region シングルトン実装
    private static T instance;
    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (T)FindObjectOfType(typeof(T));

                if (instance == null)
                {
                    Debug.LogError(typeof(T) + "is nothing");
                }
            }
            return instance;
        }
    }
    #endregion

    // 初期化(呼び出し元はstart?)
    abstract public void Init();

    // 初期化終了
    abstract public void InitFinished();
}
