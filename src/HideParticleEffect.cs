/*
 * Holds an inspector-assigned ParticleRenderer reference and adds no behaviour.
 */
using UnityEngine;

public class HideParticleEffect : MonoBehaviour
{
	public ParticleRenderer smokeRenderer;
}
