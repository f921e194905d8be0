/*
 * Adds only a trigger-enter hook to BaseCollider; setup and recycling come from the base class.
 */
using UnityEngine;

public class IntelligentCollider : BaseCollider {

    void OnTriggerEnter(Collider other)
    {

    }
}
