using UnityEngine;

namespace DataTable
{
    /// <summary>
    /// A role of the older framework (the player's runner or the lottery robot): once it runs or
    /// flies it moves forward along z at pCurSpeed.
    /// </summary>
    public class Role : MonoBehaviour
    {
        /// <summary>
        /// Height above the road while flying.
        /// </summary>
        private const float FLY_HEIGHT = 3f;

        private bool mIsMoving = false;
        private bool mIsFly = false;

        public float pCurSpeed { get; set; }

        public Vector3 GetPos()
        {
            return transform.position;
        }

        public void SetPos(Vector3 pos)
        {
            transform.position = pos;
        }

        public void Run()
        {
            mIsMoving = true;
            mIsFly = false;
        }

        public void Fly()
        {
            mIsMoving = true;
            mIsFly = true;
        }

        void Update()
        {
            if (!mIsMoving)
            {
                return;
            }
            Vector3 pos = transform.position;
            pos.z += pCurSpeed * Time.deltaTime;
            pos.y = mIsFly ? FLY_HEIGHT : 0f;
            transform.position = pos;
        }
    }
}
