using UnityEngine;
using System.Collections;

public class SkirmishManager : MonoBehaviour
{
	public static int weather;
}
