/*
 * Exposes the left and right flame particle systems to jetpack code.
 */
using UnityEngine;

public class JetpackParticles : MonoBehaviour
{
	public ParticleSystem LeftFlame;
	public ParticleSystem RightFlame;
}
