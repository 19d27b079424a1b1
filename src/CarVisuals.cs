using UnityEngine;

//######################################

/// <summary>
/// The car's visuals. Timer switches it off until the race starts.
/// </summary>
public class CarVisuals : MonoBehaviour
{
}
