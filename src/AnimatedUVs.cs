using UnityEngine;

// The ocean's wind-driven texture scroll; only referenced from LevelLoadManager.oceanwind.
public class AnimatedUVs : MonoBehaviour
{
}
