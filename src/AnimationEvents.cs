/*
 * Caches this object's ParticleSystem and its emission module in Awake, so the public methods can
 * start playback with emission on, or switch emission off without stopping playback.
 */
using UnityEngine;

public class AnimationEvents : MonoBehaviour {

    ParticleSystem particleSys;
    ParticleSystem.EmissionModule emission;

	void Awake () {
        particleSys = GetComponent<ParticleSystem>();
        emission = particleSys.emission;
	}

    public void PlayParticles() {
        particleSys.Play();

        if (particleSys.isPlaying) {
            emission.enabled = true;
        }
    }

    public void StopParticles() {
        emission.enabled = false;
    }
}
