using UnityEngine;

/// <summary>
/// Contains service unity controller for managing ads.
/// </summary>
public class AdsUnityController : MonoBehaviour
{
}
