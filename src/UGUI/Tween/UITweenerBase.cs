using System.Collections.Generic;
using UnityEngine;

namespace UGUI
{
    /// <summary>
    /// Base of the UI tweens: while enabled it moves a factor from 0 to 1 over duration seconds
    /// and lets the tween apply it; at the end it disables itself and calls its finish callbacks.
    /// </summary>
    public abstract class UITweenerBase : MonoBehaviour
    {
        public delegate void OnFinished(UITweenerBase tween);

        public float duration = 1f;

        private float mFactor;
        private List<OnFinished> mListFinished = new List<OnFinished>();

        public void AddOnFinished(OnFinished callback)
        {
            mListFinished.Add(callback);
        }

        public void RemoveAllOnFinished()
        {
            mListFinished.Clear();
        }

        /// <summary>
        /// Back to the start.
        /// </summary>
        public void ResetToBeginning()
        {
            mFactor = 0;
            OnUpdate(0);
        }

        void Update()
        {
            mFactor += duration > 0 ? Time.deltaTime / duration : 1f;
            if (mFactor >= 1)
            {
                mFactor = 1;
                OnUpdate(1);
                enabled = false;
                // Callbacks may remove themselves, so a copy is walked.
                foreach (OnFinished callback in mListFinished.ToArray())
                {
                    callback(this);
                }
                return;
            }
            OnUpdate(mFactor);
        }

        /// <summary>
        /// Applies the tween at factor (0 start, 1 end).
        /// </summary>
        protected abstract void OnUpdate(float factor);

        /// <summary>
        /// The tween of type T on go, set going from the start over duration seconds.
        /// </summary>
        protected static T Begin<T>(GameObject go, float duration) where T : UITweenerBase
        {
            T tween = go.GetComponent<T>();
            if (tween == null)
            {
                tween = go.AddComponent<T>();
            }
            tween.duration = duration;
            tween.RemoveAllOnFinished();
            tween.mFactor = 0;
            tween.enabled = true;
            return tween;
        }
    }
}
