/*
 * Applies one of two stored local transforms to its object: the big-screen profile when
 * UIUtils.IsBigScreen is true, and the base profile otherwise. With ExecuteInEditMode, Awake
 * applies it in the editor as well as in play mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PlatformTransforms : MonoBehaviour
{
    public PTransform BaseTransform;
    public PTransform IPadTransform;

    private void Awake()
    {
        SetGameObjectTransform();
    }

    /// <summary>
    /// Serializable so both profiles can be edited and saved in the inspector; rotation is stored
    /// as Euler angles in degrees.
    /// </summary>
    [System.Serializable]
    public struct PTransform
    {
        public Vector3 LocalPosition;
        public Vector3 LocalRotation;
        public Vector3 LocalScale;
    }

    private void SetGameObjectTransform()
    {
        if (UIUtils.IsBigScreen())
        {
            transform.localPosition = IPadTransform.LocalPosition;
            transform.localEulerAngles = IPadTransform.LocalRotation;
            transform.localScale = IPadTransform.LocalScale;
        }
        else
        {
            transform.localPosition = BaseTransform.LocalPosition;
            transform.localEulerAngles = BaseTransform.LocalRotation;
            transform.localScale = BaseTransform.LocalScale;
        }
    }

    /// <summary>
    /// Works the opposite way to SetGameObjectTransform: it copies the object's current local
    /// transform into the profile chosen by isIPad.
    /// </summary>
    private void SetPlatformTransform(bool isIPad)
    {
        if (isIPad)
        {
            IPadTransform.LocalPosition = transform.localPosition;
            IPadTransform.LocalRotation = transform.localEulerAngles;
            IPadTransform.LocalScale = transform.localScale;
        }
        else
        {
            BaseTransform.LocalPosition = transform.localPosition;
            BaseTransform.LocalRotation = transform.localEulerAngles;
            BaseTransform.LocalScale = transform.localScale;
        }
    }
}
