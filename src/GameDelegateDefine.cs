/*
 * Shared delegate types: parameterless and one-argument messages, a coroutine factory taking a
 * ParamTable, and timer callbacks.
 */
using UnityEngine;
using System.Collections;

public delegate void CyMessageDelegate();
public delegate void CyMessageDelegate<T>(T Parameter);

public delegate IEnumerator MonoCoroutine(ParamTable table);

public delegate void OnGameShowFinish();
public delegate void OnTimeFinishCallBack(ParamTable pt);
public delegate void OnTimeIntervalCallBack(ParamTable pt);
