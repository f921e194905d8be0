/*
 * Wraps one UI character instance loaded from a Resources prefab named after a character id. Init
 * loads and instantiates the prefab, caches its transform and Animator, and adds a click collider.
 * The transform properties, Show, Hide and Release all act on that instance, so Init must succeed
 * first. Release destroys the instance, and afterwards Show and Hide do nothing.
 */
using UnityEngine;

public class UICharacter 
{
	private const string CHARACTER_PATH = "Prefabs/Characters/{0}_UI";
	private GameObject mCharacterObject;
	private Animator mAnimator;
	private Transform mTransform;


	public Transform parent
	{
		get { return mCharacterObject.transform.parent; }
		set { mCharacterObject.transform.SetParent(value); } 
	}

	public Vector3 localPosition
	{
		get { return mCharacterObject.transform.localPosition; }
		set { mCharacterObject.transform.localPosition = value; } 
	}

	public Quaternion localRotation
	{
		get { return mCharacterObject.transform.localRotation; }
		set { mCharacterObject.transform.localRotation = value; } 
	}

	public Vector3 localScale
	{
		get { return mCharacterObject.transform.localScale; }
		set { mCharacterObject.transform.localScale = value; } 
	}

	public Animator pAnimator { get { return mAnimator; } }
	public Transform pTransform { get { return mTransform; } }

	public bool Init (string characterId)
	{
		return OnInit (characterId);
	}

	protected bool OnInit(string characterId)
	{
		// For id Hero the path is Prefabs/Characters/Hero_UI; a missing prefab, or one that is not
		// a GameObject, leaves the field null and Init returns false.
		Object prefab = Resources.Load(string.Format(CHARACTER_PATH, characterId));
		mCharacterObject = null == prefab ? null : Object.Instantiate(prefab) as GameObject;
		if (null == mCharacterObject) {
			Logger.Error("Missing Object " + string.Format(CHARACTER_PATH,characterId));
			return false;
		}
		mCharacterObject.name = characterId + "_UI";
		mTransform = mCharacterObject.transform;
		mAnimator = mCharacterObject.transform.GetComponent<Animator>();

		//点击模块
		BoxCollider colder = mCharacterObject.AddComponent<BoxCollider>();
		// The box is 2 by 2 by 1 and centered at y 1, so it covers local y 0 to 2 above the
		// character's origin.
		colder.size = new Vector3(2,2,1);
		colder.center = new Vector3(0,1,0);

		return true;
	}

	public void Show ()
	{
		if(null == this.mCharacterObject)
		{
			return;
		}
		mCharacterObject.SetActive (true);
	}

	
	public void Hide ()
	{
		if(null == this.mCharacterObject)
		{
			return;
		}

		if(mAnimator != null)
		{
			mAnimator.Stop();
		}

		this.mCharacterObject.SetActive(false);
	}

	public void Release()
	{
		if(mCharacterObject != null)
		{
			Object.Destroy(this.mCharacterObject);
			mCharacterObject = null;
		}
	}
}
