using UnityEngine;

/// <summary>
/// Marker on the chopsticks root; ChopSticksController fetches it but uses none of its members.
/// </summary>
public class ChangeArmController : MonoBehaviour
{
}
