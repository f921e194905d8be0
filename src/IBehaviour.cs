/*
 * Callback contract for being told which animal behaviour has finished.
 */
using UnityEngine;


public interface IBehaviour
{
    void OnLogicFinish(EAnimalBehaviour behaviour); 
}
