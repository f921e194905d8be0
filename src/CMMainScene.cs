/*
 * Drives a main-scene UI box: on creation it caches the role, car and shadow images and the
 * CarEffect container, and moves every renderer under that container to the Default sorting layer.
 * Each show builds a CJRoleManage on a new GameObject if none exists, and each hide destroys it
 * and clears the field, so the role manager exists only between OnShow and OnHide.
 * DisplayCarEffect picks which car effect child is visible by its name.
 */
using UnityEngine;

public class CMMainScene : UIBoxBase
{
	private CJRoleManage mRoleManager;
	private UIRawImage mRawImgRole;
	private UIImage mImgCar;
	private UIRawImage mRawImgShadow;
	private Transform mTransEffectCar;

	public CJRoleManage pRoleManager { get { return mRoleManager; } }
	public UIRawImage pRawImgRole { get { return mRawImgRole; } }
	public UIImage pImgCar { get { return mImgCar; } }
	public UIRawImage pRawImgShadow { get { return mRawImgShadow; } }

	protected override void OnCreate ()
	{
		mRawImgRole = GetElement<UIRawImage>("BG/RawImgs/Role");
		mImgCar = GetElement<UIImage>("BG/RawImgs/Car");
		mRawImgShadow = GetElement<UIRawImage>("BG/RawImgs/Shadow");

		mTransEffectCar = transform.FindChild("CarEffect");
		SetCarEffectLayer();
	}

	private void ResetMainScene ()
	{
		if (mRoleManager == null) {
			GameObject go = new GameObject ("CJRoleManager");
			go.transform.localPosition = new Vector3 (2.79f, 0.12f, 1.5f);
			go.transform.localEulerAngles = new Vector3 (0, 90, 0);
			go.transform.localScale = Vector3.one;
			mRoleManager = go.AddComponent<CJRoleManage> ();
			// The manager is deactivated before Init runs, and nothing in this class activates it
			// again.
			mRoleManager.gameObject.SetActive (false);
			mRoleManager.Init ();
		}
	}

	protected override void OnShow() 
	{
		base.OnShow();

		ResetMainScene();
	}

	protected override void OnHide() 
	{
		base.OnHide();

		mRoleManager.Destroy();
		Destroy(mRoleManager.gameObject);
		mRoleManager = null;
	}

	private void SetCarEffectLayer()
	{
		int childCount = mTransEffectCar.childCount;
		for (int i = 0; i < childCount; ++i) {
			GameObject go = mTransEffectCar.GetChild (i).gameObject;
			Renderer[] renders = go.GetComponentsInChildren<Renderer> ();
			foreach (var item in renders) {
				item.sortingLayerName = "Default";
			}
		}
	}

	public void DisplayCarEffect(string name)
	{
		int childCount = mTransEffectCar.childCount;
		for (int i = 0; i < childCount; ++i) {
			GameObject go = mTransEffectCar.GetChild (i).gameObject;
			// Exact, case-sensitive match: with children A and B, passing B shows B and hides A,
			// and a name matching no child hides them all.
			go.SetActive (go.name.Equals(name));
		}
	}
}
