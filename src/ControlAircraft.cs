using UnityEngine;

    /// <summary>
    /// 控制飞机类
    /// </summary>
    public class ControlAircraft : ItemBase
    {
        //方向盘值
        float steer;
        //偏移值
        float tilt;
        /// <summary>
        /// 方向飞机左右速度（乘速度）
        /// </summary>
        private float steerHorizontalSpeed = 1f;
        /// <summary>
        /// 方向盘相应速度
        /// </summary>
        private float steerSpeed = 2f;
        /// <summary>
        /// 飞机倍速
        /// </summary>
        private float steerMultiple = 0.2f;
        /// <summary>
        /// 飞机倾斜角度
        /// </summary>
        private float tiltAngle = 30f;
        /// <summary>
        /// 飞机倾斜速度
        /// </summary>
        private float tiltSpeed = 10f;

        /// <summary>
        /// Clears steer and tilt so a reused aircraft starts level.
        /// </summary>
        public override void Init()
        {
            base.Init();

            steer = 0;
            tilt = 0;
        }

        private float GetSteerInput()
        {
            // Reads Unity's "Horizontal" axis, which ranges from -1 to 1.
            return Input.GetAxis("Horizontal");
        }
    }
