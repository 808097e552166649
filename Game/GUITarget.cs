/*
 * Drives the on-screen crosshair. Each frame it casts a sphere from the gun camera through the
 * crosshair's screen position and recolours the crosshair by what it hits. On an enemy, rocket or
 * crate it asks GunManager to aim there, which also starts the main gun, and otherwise it resets
 * the target, which stops it. The second marker is moved to the screen projection of whatever
 * target transform GunManager returns. During perks or pause the crosshair is hidden and the
 * target reset.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using System.Linq;

public class GUITarget : MonoBehaviour
{

	public Image SecondTarget;
	public Image TargetImage;
	public Image TargetDot;

	public Color NormalColor;
	public Color OnTargetColor;
	public Color OnCrate;

	private Ray ray;

	private RaycastHit hit;

	private Camera mRayCamera;

    private Animator mAnimator;

	private CanvasGroup mCanvasGroup;

	/// <summary>
	/// The hit tag drives both the colour and the animator's On Enemy flag: enemies and enemy
	/// rockets share OnTargetColor, crates use OnCrate, and any other tag, including Untagged,
	/// returns to NormalColor with the flag off.
	/// </summary>
	public void ChangeColor (string onTraget)
	{
		bool ontarget = false;

		Color targetcolor;
		switch (onTraget)
        {
			case "Enemy":
				targetcolor = TargetImage.color = OnTargetColor;
				SecondTarget.color = TargetDot.color = OnTargetColor;

				ontarget = true;
				break;
			case "EnemyRocket":
				targetcolor = TargetImage.color = OnTargetColor;
				SecondTarget.color = TargetDot.color = OnTargetColor;

				ontarget = true;
				break;
			case "Crate":
				targetcolor = TargetImage.color = OnCrate;
				SecondTarget.color = TargetDot.color = OnCrate;

				ontarget = true;
				break;
			default:
				targetcolor = TargetImage.color = NormalColor;
				SecondTarget.color = TargetDot.color = NormalColor;

				ontarget = false;
				break;
        }

        mAnimator.SetBool("On Enemy", ontarget);
    }

	private void Update ()
	{
		if (mRayCamera == null)
        {
			return;
		}

		if (GamePlayManager.Instance.CurrentGameState == GameState.ShowPerks || GamePlayManager.Instance.CurrentGameState == GameState.Pause)
        {
			mCanvasGroup.alpha = 0;
			SecondTarget.transform.position = mRayCamera.WorldToScreenPoint(GunManager.Instance.ResetTarget().position);
			return;
		}
		else
        {
			mCanvasGroup.alpha = 1;
        }

		ray = mRayCamera.ScreenPointToRay (transform.position);

		// Casts a sphere of radius 2 along the ray with no length limit, and drops untagged
		// colliders before any checks; SphereCastAll does not sort its results by distance.
		List<RaycastHit> hits = Physics.SphereCastAll(ray, 2f).ToList().Where(x => x.transform.tag != "Untagged").ToList();

		if(hits.Count > 0)
        {
			// The first hit that is an enemy, rocket or crate wins and ends the frame; hits with
			// other tags only recolour and the loop goes on, and with none of the three the target is reset.
			foreach(var single in hits)
            {
				ChangeColor (single.transform.tag);

				if(single.transform.tag == "Enemy")
                {
					SecondTarget.transform.position = mRayCamera.WorldToScreenPoint(GunManager.Instance.SetTarget(single.transform.GetComponent<Enemy>().EnemyCenter).position);
					return;
				}

				else if(single.transform.tag == "EnemyRocket" || single.transform.tag == "Crate")
                {
					SecondTarget.transform.position = mRayCamera.WorldToScreenPoint(GunManager.Instance.SetTarget(single.transform.position).position);
					return;
				}
            }
			SecondTarget.transform.position = mRayCamera.WorldToScreenPoint(GunManager.Instance.ResetTarget().position);
        }
		else
        {
			SecondTarget.transform.position = mRayCamera.WorldToScreenPoint(GunManager.Instance.ResetTarget().position);
			ChangeColor ("Untagged");
        }
	}

    void OnEnable()
    {
        mCanvasGroup = GetComponent<CanvasGroup>();

        mAnimator = GetComponent<Animator> ();

		// GunManager may not exist yet when this enables, in which case mRayCamera stays null and
		// Update returns early until a later OnEnable finds it.
		if (GunManager.Instance != null && mRayCamera == null) 
		{
			mRayCamera = GunManager.Instance.GunCamera;
		}
	}
}
