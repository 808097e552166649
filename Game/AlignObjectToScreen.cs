/*
 * Moves the object once, at startup, so it sits a fixed pixel Distance in from one screen edge of
 * the gun camera's view, keeping its depth and its other screen coordinate. Its start position is
 * projected to screen space, one coordinate is replaced, and the result is projected back to world
 * space. It needs GunManager.Instance and its GunCamera to be set when Start runs.
 */
using UnityEngine;

public class AlignObjectToScreen : MonoBehaviour
{
    public AlignType AlignTo;
    public float Distance;

    Vector3 mStartPosition;
    Vector3 mBaseScreenPos;

    void Start()
    {
        mStartPosition = transform.position;

        switch (AlignTo)
        {
            case AlignType.Top:
                // Screen y grows upward from the bottom, so Top counts Distance down from the top
                // edge: on a 1080-pixel-high screen with Distance 100, the target y is 980.
                mBaseScreenPos = new Vector3(GunManager.Instance.GunCamera.WorldToScreenPoint(mStartPosition).x, Screen.height - Distance, GunManager.Instance.GunCamera.WorldToScreenPoint(mStartPosition).z);
                break;
            case AlignType.Bottom:
                mBaseScreenPos = new Vector3(GunManager.Instance.GunCamera.WorldToScreenPoint(mStartPosition).x, Distance, GunManager.Instance.GunCamera.WorldToScreenPoint(mStartPosition).z);
                break;
            case AlignType.Left:
                mBaseScreenPos = new Vector3(Distance, GunManager.Instance.GunCamera.WorldToScreenPoint(mStartPosition).y, GunManager.Instance.GunCamera.WorldToScreenPoint(mStartPosition).z);
                break;
            case AlignType.Right:
                mBaseScreenPos = new Vector3(Screen.width - Distance, GunManager.Instance.GunCamera.WorldToScreenPoint(mStartPosition).y, GunManager.Instance.GunCamera.WorldToScreenPoint(mStartPosition).z); 
                break;
            case AlignType.none:
                mBaseScreenPos = GunManager.Instance.GunCamera.WorldToScreenPoint(mStartPosition);
                break;
            // An AlignTo value outside the listed cases leaves mBaseScreenPos at zero, and that
            // zero vector is still projected and applied below.
            default:
                break;
        }

        transform.position = GunManager.Instance.GunCamera.ScreenToWorldPoint(mBaseScreenPos);
    }


}
