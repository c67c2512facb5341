/*
 * An empty MonoBehaviour: Start and Update have no body, so attaching it adds no behaviour.
 */
using UnityEngine;

public class PlayerVehicleInterface : MonoBehaviour
{
  

    void Start() {

    }

    void Update() {

    }
}
