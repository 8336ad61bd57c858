using UnityEngine;

// Size and state of a gun-smoke sprite; Gunfire resets a and b and sizes its sprite from
// startwidth and startheight.
public class SpriteComplex : MonoBehaviour
{
	public float a;
	public float b;
	public float startwidth;
	public float startheight;
}
