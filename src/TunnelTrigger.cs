/*
 * For any collider, tells TunnelSystem by the parent Tunnel's group id that something is inside on
 * enter and on every stay step, and that it left on exit.
 */
using UnityEngine;

public class TunnelTrigger : MonoBehaviour
{
  private Tunnel tunnel;
  void Awake() {
    tunnel = GetComponentInParent<Tunnel>();
  }

  void OnTriggerExit(Collider other) {
    TunnelSystem.Instance.ExitedTunnel(tunnel.GroupID);
  }

  void OnTriggerStay(Collider other) {
    TunnelSystem.Instance.InsideTunnel(tunnel.GroupID);
  }

  void OnTriggerEnter(Collider other) {
    TunnelSystem.Instance.InsideTunnel(tunnel.GroupID);
  }
}
