using UnityEngine;

namespace SimpleElevators.Functions;

/// <summary>
/// A switch that the player hovers and uses to let the Elevator of its own piece go to its next
/// point.
/// </summary>
public class ElevatorSwitch : MonoBehaviour, Hoverable, Interactable
{
    public string GetHoverText() => Localization.instance.Localize("[<color=yellow><b>$KEY_Use</b></color>] $piece_use");

    public string GetHoverName() => GetComponentInParent<Piece>().name;

    public bool Interact(Humanoid user, bool hold, bool alt)
    {
        // Only a press lets the platform go; holding the key does nothing.
        if (hold) return false;
        GetComponentInParent<Piece>().GetComponentInChildren<Elevator>().m_canMove = true;
        return true;
    }

    public bool UseItem(Humanoid user, ItemDrop.ItemData item) => false;
}
