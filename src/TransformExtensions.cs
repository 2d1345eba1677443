/*
 * Changes one component of a Transform's world Euler angles or local position by reading the
 * Vector3, replacing one axis and writing the whole vector back.
 */
using UnityEngine;

/// <summary>
/// Transformの一成分だけを変更する拡張メソッド
/// </summary>
public static class TransformExtensions
{
    public static void SetEulerAnglesY(this Transform transform, float y)
    {
        Vector3 angles = transform.eulerAngles;
        transform.eulerAngles = new Vector3(angles.x, y, angles.z);
    }

    public static void SetLocalPositionY(this Transform transform, float y)
    {
        Vector3 position = transform.localPosition;
        transform.localPosition = new Vector3(position.x, y, position.z);
    }
}
