/*
 * Empty subclass of AniBase; it inherits all of its behaviour unchanged.
 */
using UnityEngine;
using EngineCore;

public class AniBulletBase : AniBase
{
 
}
