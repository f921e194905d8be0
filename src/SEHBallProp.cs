/*
 * Plays the Animator on this object's first grandchild once per enable and reports when it ends.
 * OnEnable caches that child and its Animator and re-enables it. Update invokes the SetCallBack
 * callback once layer 0 passes 99% of its state, then disables the Animator so the callback fires
 * only once.
 */
using UnityEngine;

public class SEHBallProp : MonoBehaviour {

	public delegate void CallBack();

	private UnityEngine.Animator mAnimator;
	CallBack AnimFinishCB;
	GameObject m_rollBallObj;

	void OnEnable(){
		if(null == mAnimator){
			Transform _tf = transform.GetChild(0).GetChild(0);
			m_rollBallObj = _tf.gameObject;
			mAnimator = _tf.GetComponent<UnityEngine.Animator>();
		}
		mAnimator.enabled = true;
	}

	// Use this for initialization
	void Start () {
	
	}

	public void SetCallBack(CallBack _cb)
	{
		AnimFinishCB = _cb;
	}

	public GameObject GetRollBallObj()
	{
		return m_rollBallObj;
	}

	// Update is called once per frame
	void Update () {
		if(null != mAnimator && mAnimator.enabled == true)
		{
			//如果动画播放完毕，则通知显示效果
			if(mAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.99f)
			{
				if (AnimFinishCB != null)
				{
					AnimFinishCB.Invoke();
				}
				mAnimator.enabled = false;
			}
		}
	}
}
