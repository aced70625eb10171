/*
 * When a collider enters this object's trigger and Plugin._enableTriggers is On, sets the sibling
 * Elevator's speed from config and lets it move.
 */
using UnityEngine;

namespace SimpleElevators.Functions;

public class TriggerPlatform : MonoBehaviour
{
    private Elevator _platform = null!;

    private void Start() { _platform = GetComponent<Elevator>(); }

    private void OnTriggerEnter(Collider other)
    {
        if (Plugin._enableTriggers.Value != Toggle.On) return;
        _platform.m_speed = Plugin._platformSpeed.Value;
        _platform.m_canMove = true;
    }
}
