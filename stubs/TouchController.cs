// Stand-in for the touch-stick asset's TouchController; DogScript only declares a field of it.
using UnityEngine;

public class TouchController : MonoBehaviour { }
