// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour (Unity is not on this machine):
// the lifecycle messages (Awake, OnEnable, Start, Update ..., OnDisable, OnDestroy) found by name,
// coroutines, Invoke and InvokeRepeating, run by the stand-in's player loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;
        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject?.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject.GetComponentsInChildren<T>(includeInactive); }

        /// <summary>What the player's screen shows of this component (a text, a sprite), or null.</summary>
        internal virtual string Describe() { return null; }

        internal override void DestroyNow()
        {
            if (m_Destroyed) return;
            // Destroying a Transform here destroys its whole GameObject, unlike Unity, which
            // refuses to destroy a Transform and logs an error.
            if (this is Transform) { gameObject.DestroyNow(); return; }
            if (this is Behaviour b) b.Teardown(gameObject != null && gameObject.IsLive);
            m_Destroyed = true;
            gameObject?.RemoveComponent(this);
        }
    }

    public class Behaviour : Component
    {
        bool m_Enabled = true;
        internal bool m_Awoken, m_Started, m_OnEnableCalled;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (m_Destroyed || gameObject == null || !gameObject.IsLive) return;
                if (value) Activate(); else Deactivate();
            }
        }
        internal void SetEnabledSilently(bool value) { m_Enabled = value; }
        internal bool isActiveAndEnabled { get { return m_Enabled && gameObject != null && gameObject.activeInHierarchy; } }

        internal void Activate()
        {
            if (!m_Awoken)
            {
                m_Awoken = true;
                PlayerLoop.Call(this, "Awake", null);
                if (m_Destroyed || !gameObject.IsLive) return;
            }
            if (m_Enabled && !m_OnEnableCalled)
            {
                m_OnEnableCalled = true;
                PlayerLoop.Call(this, "OnEnable", null);
            }
        }
        internal void Deactivate()
        {
            if (!m_OnEnableCalled) return;
            m_OnEnableCalled = false;
            if (this is MonoBehaviour mb && !gameObject.IsLive) mb.StopAllCoroutines();
            PlayerLoop.Call(this, "OnDisable", null);
        }
        internal void Teardown(bool live)
        {
            if (m_Destroyed) return;
            if (live) Deactivate();
            if (this is MonoBehaviour mb) { mb.StopAllCoroutines(); mb.CancelInvoke(); }
            if (m_Awoken) PlayerLoop.Call(this, "OnDestroy", null);
        }
        /// <summary>True when the loop should send per-frame messages to this behaviour.</summary>
        internal bool Runs { get { return m_Enabled && m_OnEnableCalled && !m_Destroyed && gameObject != null && gameObject.IsLive; } }
    }

    public class MonoBehaviour : Behaviour
    {

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) return null;
            return PlayerLoop.StartCoroutine(this, routine);
        }
        public void StopCoroutine(IEnumerator routine) { PlayerLoop.StopCoroutines(this, c => c.Routine == routine); }
        public void StopAllCoroutines() { PlayerLoop.StopCoroutines(this, c => true); }

        public void Invoke(string methodName, float time) { PlayerLoop.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { PlayerLoop.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { PlayerLoop.CancelInvoke(this, null); }
        public void CancelInvoke(string methodName) { PlayerLoop.CancelInvoke(this, methodName); }
    }
}
